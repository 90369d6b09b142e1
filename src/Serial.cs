using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace F4TS
{
    public class Serial
    {
        private Dictionary<string, SerialPort> ports = new Dictionary<string, SerialPort>();
        private Dictionary<(string, string), string> lastSent = new Dictionary<(string, string), string>();

        /// <summary>
        /// Writes data as one line to the port comPort, opened on first use and kept open; a
        /// command equal to the last one sent under the same key on that port is not sent again.
        /// Returns false when the port can't be opened or the write fails.
        /// </summary>
        public bool serialWriteData(string comPort, string key, string data)
        {
            string last;
            if (lastSent.TryGetValue((comPort, key), out last) && last == data) return true;
            try
            {
                SerialPort port;
                if (!ports.TryGetValue(comPort, out port))
                {
                    port = new SerialPort(comPort, 115200);
                    port.Open();
                    ports.Add(comPort, port);
                }
                port.WriteLine(data);
            }
            catch (Exception)
            {
                return false;
            }
            lastSent[(comPort, key)] = data;
            return true;
        }
    }
}
