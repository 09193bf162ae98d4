// Stand-in for Microsoft.Speech.Recognition (Microsoft Speech Platform, no package served), compiled into
// TelreVex on this host (DESIGN.md, "Stand-ins" 4). There is no microphone: from the program's start one
// thread, shared by all engines, reads the program's standard input, and each line typed is a phrase heard.
// Every engine that is recognizing and whose loaded grammar holds the phrase (case aside) raises SpeechDetected, then
// SpeechRecognized with the grammar's phrase as Text and Confidence 1, on the synchronization context of the
// thread that started it recognizing (the screen's UI thread). A phrase that arrives while no engine is
// recognizing is lost, as a microphone hears only while a recogniser runs. AudioLevelUpdated is never raised.
// Only the members FormCalibracao, FormCalibracaoHit and FormMonitoramento use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace System.Runtime.CompilerServices
{
    //Marca o método que o runtime chama ao carregar o programa (o .NET Framework 4.8 não o declara)
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Microsoft.Speech.Recognition
{
    public enum RecognizeMode
    {
        Single,
        Multiple
    }

    public class Choices
    {
        internal readonly string[] frases;

        public Choices(params string[] phrases)
        {
            frases = phrases;
        }
    }

    public class GrammarBuilder
    {
        internal readonly Choices opcoes;

        public GrammarBuilder(Choices alternateChoices)
        {
            opcoes = alternateChoices;
        }
    }

    public class Grammar
    {
        internal readonly string[] frases;

        public Grammar(GrammarBuilder builder)
        {
            frases = builder.opcoes.frases;
        }
    }

    public class RecognitionResult
    {
        internal RecognitionResult(string text)
        {
            Text = text;
        }

        public string Text { get; }
        public float Confidence => 1f;
    }

    public class SpeechRecognizedEventArgs : EventArgs
    {
        internal SpeechRecognizedEventArgs(RecognitionResult result)
        {
            Result = result;
        }

        public RecognitionResult Result { get; }
    }

    public class SpeechDetectedEventArgs : EventArgs
    {
    }

    public class AudioLevelUpdatedEventArgs : EventArgs
    {
        public int AudioLevel { get; }
    }

    public class SpeechRecognitionEngine
    {
        private static readonly List<SpeechRecognitionEngine> reconhecendo = new List<SpeechRecognitionEngine>();

        private readonly List<Grammar> gramaticas = new List<Grammar>();
        private SynchronizationContext contexto;

        public event EventHandler<SpeechDetectedEventArgs> SpeechDetected;
        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;
        public event EventHandler<AudioLevelUpdatedEventArgs> AudioLevelUpdated { add { } remove { } }

        public void SetInputToDefaultAudioDevice()
        {
        }

        public void LoadGrammarAsync(Grammar grammar)
        {
            lock (reconhecendo)
                gramaticas.Add(grammar);
        }

        public void RecognizeAsync(RecognizeMode mode)
        {
            lock (reconhecendo)
            {
                contexto = SynchronizationContext.Current;
                if (!reconhecendo.Contains(this))
                    reconhecendo.Add(this);
            }
        }

        public void RecognizeAsyncStop()
        {
            lock (reconhecendo)
                reconhecendo.Remove(this);
        }

        //Lê as frases digitadas, uma por linha, para todos os reconhecedores, desde o início do programa
        [ModuleInitializer]
        internal static void LigaMicrofone()
        {
            new Thread(LeEntrada) { IsBackground = true, Name = "Microfone (entrada padrão)" }.Start();
        }

        private static void LeEntrada()
        {
            string linha;
            while ((linha = Console.In.ReadLine()) != null)
                Ouve(linha.Trim());
        }

        //Uma frase ouvida: só a reconhecem os que estão reconhecendo agora
        internal static void Ouve(string frase)
        {
            if (frase == "")
                return;

            List<Action> reconhecimentos = new List<Action>();
            lock (reconhecendo)
            {
                foreach (SpeechRecognitionEngine engine in reconhecendo)
                {
                    string texto = engine.gramaticas.SelectMany(g => g.frases).FirstOrDefault(f => string.Equals(f.Trim(), frase, StringComparison.OrdinalIgnoreCase));
                    if (texto != null)
                        reconhecimentos.Add(() => engine.Reconhece(texto));
                }
            }

            foreach (Action reconhece in reconhecimentos)
                reconhece();
        }

        private void Reconhece(string texto)
        {
            SendOrPostCallback reconhecer = estado =>
            {
                SpeechDetected?.Invoke(this, new SpeechDetectedEventArgs());
                SpeechRecognized?.Invoke(this, new SpeechRecognizedEventArgs(new RecognitionResult(texto)));
            };

            if (contexto != null)
                contexto.Post(reconhecer, null);
            else
                reconhecer(null);
        }
    }
}
