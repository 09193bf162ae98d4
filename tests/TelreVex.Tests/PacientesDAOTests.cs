/*
 * Inserts a patient through PacientesDAO, finds it again with the name filter, then reads it back
 * by id and compares its fields.
 */
using System;
using System.Data;
using System.Linq;
using TelreVex.DAO;
using TelreVex.Model;
using Xunit;

namespace TelreVex.Tests
{
    public class PacientesDAOTests
    {
        [Fact]
        public void PacienteSalvoELidoDeVolta()
        {
            var dao = new PacientesDAO();
            // The random suffix keeps the name unique, so earlier runs leave no other rows
            // matching the filter.
            string nome = "Paciente DAO " + Guid.NewGuid().ToString("N");
            dao.InserirPaciente(new Paciente
            {
                Nome = nome, DataNascimento = new DateTime(1980, 3, 10), Sexo = 'F', Peso = 71.4f, Altura = 165,
                Telefone = "1199999", Cpf = "123", DataCadastro = DateTime.Today, HistoriaClinica = "Tontura"
            });

            // Single throws if the filter returns no row or more than one.
            DataRow linha = dao.GetPacientesComFiltro(nome).Rows.Cast<DataRow>().Single();
            Paciente lido = dao.GetPacientePorId((int)linha["idpaciente"]);

            Assert.Equal(nome, lido.Nome);
            Assert.Equal(new DateTime(1980, 3, 10), lido.DataNascimento);
            Assert.Equal('F', lido.Sexo);
            // The test expects the stored weight 71.4 to come back as 71.
            Assert.Equal(71f, lido.Peso);
            Assert.Equal("Tontura", lido.HistoriaClinica);
        }
    }
}
