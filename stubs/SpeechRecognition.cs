// Stand-in for Microsoft.Speech.Recognition (Microsoft Speech Platform, no package served), compiled into
// TelreVex on this host (DESIGN.md, "Stand-ins" 4). There is no microphone: one thread, shared by all engines,
// reads the program's standard input, and each line typed is a phrase heard. Every engine that is
// recognizing and whose loaded grammar holds the phrase (case aside) raises SpeechDetected, then
// SpeechRecognized with the grammar's phrase as Text and Confidence 1, on the synchronization context of the
// thread that started it recognizing (the screen's UI thread). AudioLevelUpdated is never raised.
// Only the members FormCalibracao, FormCalibracaoHit and FormMonitoramento use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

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
        private static Thread leitorEntrada; //Lê as frases digitadas, uma por linha, para todos os reconhecedores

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

                if (leitorEntrada == null)
                {
                    leitorEntrada = new Thread(LeEntrada) { IsBackground = true, Name = "Reconhecedor (entrada padrão)" };
                    leitorEntrada.Start();
                }
            }
        }

        public void RecognizeAsyncStop()
        {
            lock (reconhecendo)
                reconhecendo.Remove(this);
        }

        private static void LeEntrada()
        {
            string linha;
            while ((linha = Console.In.ReadLine()) != null)
            {
                string frase = linha.Trim();
                if (frase == "")
                    continue;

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
