// Stand-in for System.Speech.Synthesis (System.Speech.dll, absent from Mono), compiled into TelreVex on this
// host (DESIGN.md, "Stand-ins" 3). The synthesizer writes what it would say to standard output, raising
// SpeakStarted first. Speaking takes no time: State reads Speaking only while it writes, so the handlers'
// "not while speaking" guard lets typed phrases through.
// Only the members FormCalibracao, FormCalibracaoHit and FormMonitoramento use.
namespace System.Speech.Synthesis
{
    public enum SynthesizerState
    {
        Ready,
        Speaking,
        Paused
    }

    public class SpeakStartedEventArgs : EventArgs
    {
    }

    public class SpeechSynthesizer
    {
        private readonly object fala = new object();

        public int Rate { get; set; }
        public SynthesizerState State { get; private set; }

        public event EventHandler<SpeakStartedEventArgs> SpeakStarted;

        public void SetOutputToDefaultAudioDevice()
        {
        }

        public void Speak(string textToSpeak)
        {
            lock (fala)
            {
                State = SynthesizerState.Speaking;
                SpeakStarted?.Invoke(this, new SpeakStartedEventArgs());
                Console.WriteLine("[Avine] " + textToSpeak);
                State = SynthesizerState.Ready;
            }
        }

        public void SpeakAsync(string textToSpeak)
        {
            Speak(textToSpeak);
        }

        public void SpeakAsyncCancelAll()
        {
        }
    }
}
