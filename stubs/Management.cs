// Stand-in for System.Management (WMI), compiled into TelreVex on this host (DESIGN.md, "Stand-ins" 2): Mono's
// ManagementObjectSearcher.Get() throws NotImplementedException. The only query the program makes,
// "SELECT * FROM Win32_SerialPort", is answered with the ports named in the environment variable
// TELREVEX_PORTAS: entries separated by ';', each "DeviceID|PNPDeviceID", the DeviceID being the frame file
// the SerialPort stand-in reads, e.g. "ehit.txt|USB\VID_0483&PID_5740\1". An entry with no '|' has no
// PNPDeviceID (null). Only the members LoadSerial (FormCalibracao, FormCalibracaoHit) uses.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string consulta;

        public ManagementObjectSearcher(string queryString)
        {
            consulta = queryString;
        }

        public ManagementObjectCollection Get()
        {
            if (!string.Equals(consulta, "SELECT * FROM Win32_SerialPort", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Consulta WMI não atendida: " + consulta);

            List<ManagementBaseObject> portas = new List<ManagementBaseObject>();
            string lista = Environment.GetEnvironmentVariable("TELREVEX_PORTAS") ?? "";
            foreach (string porta in lista.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] campos = porta.Split(new[] { '|' }, 2);
                portas.Add(new ManagementObject(campos[0], campos.Length > 1 ? campos[1] : null));
            }
            return new ManagementObjectCollection(portas);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementBaseObject> objetos;

        internal ManagementObjectCollection(List<ManagementBaseObject> objetos)
        {
            this.objetos = objetos;
        }

        public IEnumerator GetEnumerator()
        {
            return objetos.GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> propriedades = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(string deviceID, string pnpDeviceID)
        {
            propriedades["DeviceID"] = deviceID;
            propriedades["PNPDeviceID"] = pnpDeviceID;
        }

        public object GetPropertyValue(string propertyName)
        {
            return propriedades[propertyName];
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string deviceID, string pnpDeviceID) : base(deviceID, pnpDeviceID)
        {
        }
    }
}
