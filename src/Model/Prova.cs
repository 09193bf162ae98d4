/*
 * Base for an exam test. It holds three signal channels, a reference channel, the matching sample
 * times, the report text and a flag for an altered result. Every calculation method is a virtual
 * no-op here, so a subclass overrides only the ones it uses.
 */
using System.Collections.Generic;

namespace TelreVex.Model
{
    using Controller;
    using DAO;

    public abstract class Prova
    {
        public List<double> Canal1 { get; set; }
        public List<double> Canal2 { get; set; }
        public List<double> Canal3 { get; set; }
        public List<double> CanalReferencia { get; set; }
        public List<double> Times { get; set; }
        public string Text { get; set; }
        public int Tempo { get; set; }
        /// <summary>
        /// Starts empty rather than null, so subclasses can append report text straight away.
        /// </summary>
        public string Resultados { get; set; } = "";
        /// <summary>
        /// Set by a subclass's calculation when a value falls outside its accepted range.
        /// </summary>
        public bool ProvaAlterada { get; set; }
        public string TipoAnalise { get; set; }

        public virtual void ClearGeral() { }

        public virtual void Calculo() { }

        public virtual void Calculo(ConfiguracoesCalculosAldara configuracoes) { }

        public virtual void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoes, string instrucao, int idInicioSelecao, int idFimSelecao) { }

        public virtual void CalculoSomenteUmaInstrucao(ConfiguracoesCalculosAldara configuracoes, string instrucao) { }

        public virtual void CalculoManual() { }
    }
}
