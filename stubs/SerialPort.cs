// Stand-in for System.IO.Ports.SerialPort (System.dll), compiled into TelreVex on this host (DESIGN.md,
// "Stand-ins" 1). Mono never raises DataReceived and cannot open a pty, so this class is the serial module
// itself: the port name is the path of a text file holding the frames the module would send, one frame a
// line exactly as sent (notes/serial.md §3.3, §4.3). From Open on, a worker thread hands them over into the
// input buffer, one line every 5 ms (200 a second, the file starting again at its end), and a second thread
// raises DataReceived when lines have arrived and are in the buffer (the handler reads one, ReadLine honouring
// ReadTimeout); a closed port raises none. An empty or missing file sends nothing. What the program writes (WriteLine)
// goes to standard output as "[port] text".
// Only the members AquisicaoSerial and AquisicaoSerialAldara use. The event args and delegate are declared
// here too: System.dll's SerialDataReceivedEventArgs has no public constructor.
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace System.IO.Ports
{
    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    public class SerialPort : IDisposable
    {
        private const int PeriodoMs = 5;

        private readonly Queue<string> entrada = new Queue<string>(); //Linhas recebidas e ainda não lidas
        private bool chegouLinha; //Linha recebida e ainda não avisada por DataReceived

        public string PortName { get; set; } = "COM1";
        public int BaudRate { get; set; } = 9600;
        public int ReadTimeout { get; set; } = -1;
        public bool IsOpen { get; private set; }

        public event SerialDataReceivedEventHandler DataReceived;

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("A porta já está aberta.");

            List<string> quadros = new List<string>(File.Exists(PortName) ? File.ReadAllText(PortName).Split('\n') : new string[0]);
            if (quadros.Count > 0 && quadros[quadros.Count - 1] == "")
                quadros.RemoveAt(quadros.Count - 1); //O '\n' da última linha não abre outro quadro

            IsOpen = true;
            if (quadros.Count > 0)
            {
                new Thread(() => EnviaQuadros(quadros)) { IsBackground = true, Name = "Módulo " + PortName }.Start();
                new Thread(AvisaRecebidos) { IsBackground = true, Name = "DataReceived " + PortName }.Start();
            }
        }

        //O módulo: um quadro a cada 5 ms, no ritmo do relógio, o arquivo recomeçando do início ao fim
        private void EnviaQuadros(List<string> quadros)
        {
            Stopwatch relogio = Stopwatch.StartNew();
            for (long i = 0; ; i++)
            {
                long espera = i * PeriodoMs - relogio.ElapsedMilliseconds;
                if (espera > 0)
                    Thread.Sleep((int)espera);

                lock (entrada)
                {
                    if (!IsOpen)
                        return;
                    entrada.Enqueue(quadros[(int)(i % quadros.Count)]);
                    chegouLinha = true;
                    Monitor.PulseAll(entrada);
                }
            }
        }

        //Levanta DataReceived quando chegam linhas, numa thread que não é a do módulo
        private void AvisaRecebidos()
        {
            while (true)
            {
                lock (entrada)
                {
                    while (IsOpen && !chegouLinha)
                        Monitor.Wait(entrada);
                    if (!IsOpen)
                        return;
                    chegouLinha = false;
                }
                DataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
            }
        }

        public string ReadLine()
        {
            Stopwatch espera = Stopwatch.StartNew();
            lock (entrada)
            {
                while (entrada.Count == 0)
                {
                    if (!IsOpen)
                        throw new InvalidOperationException("A porta está fechada.");

                    int restante = ReadTimeout < 0 ? Timeout.Infinite : ReadTimeout - (int)espera.ElapsedMilliseconds;
                    if (ReadTimeout >= 0 && restante <= 0)
                        throw new TimeoutException("A operação atingiu o tempo limite.");
                    Monitor.Wait(entrada, restante);
                }
                return entrada.Dequeue();
            }
        }

        public void WriteLine(string text)
        {
            if (!IsOpen)
                throw new InvalidOperationException("A porta está fechada.");
            Console.Write("[" + PortName + "] " + text + "\n");
        }

        public void DiscardInBuffer()
        {
            lock (entrada)
            {
                entrada.Clear();
                chegouLinha = false;
            }
        }

        public void DiscardOutBuffer()
        {
        }

        public void Close()
        {
            lock (entrada)
            {
                IsOpen = false;
                entrada.Clear();
                Monitor.PulseAll(entrada);
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
