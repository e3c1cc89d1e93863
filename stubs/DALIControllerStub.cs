// Stand-in for the DALI lighting controller, a device that is not on these machines. It builds no
// packets of its own: it reads monitor packets from standard input, one a line written as hex bytes,
// and sends each as one UDP datagram to the monitor's port, as the controller does.
// Usage: DALIControllerStub.exe [host [port]]   (defaults: localhost, TcDALIMonitorControl.MonitorPort)
using System;
using System.Net.Sockets;

namespace TcCommunicationMonitorVSIX.Stubs
{
    /// <summary>
    /// Defines the DALIControllerStub class.
    /// </summary>
    public static class DALIControllerStub
    {
        // ******************************************************************************
        /// <summary>
        /// Sends each line of standard input as one packet, until the end of input.
        /// </summary>
        public static void Main(string[] args)
        {
            string host = (args.Length > 0) ? args[0] : "localhost";
            int port = (args.Length > 1) ? int.Parse(args[1]) : TcDALIMonitorControl.MonitorPort;

            using (UdpClient client = new UdpClient())
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    Byte[] packet = ParseHex(line);
                    if (packet == null)
                    {
                        Console.Error.WriteLine(string.Format("not hex bytes, skipped: {0}", line));
                        continue;
                    }

                    client.Send(packet, packet.Length, host, port);
                    Console.WriteLine(string.Format("sent {0} bytes to {1}:{2}", packet.Length, host, port));
                }
            }
        }

        // ******************************************************************************
        /// <summary>
        /// Reads a line of hex bytes, with or without spaces between them.
        /// </summary>
        /// <returns>
        /// The bytes, or null where the line is not hex bytes.
        /// </returns>
        private static Byte[] ParseHex(string line)
        {
            string digits = line.Trim().Replace(" ", string.Empty);
            if ((digits.Length == 0) || (digits.Length % 2 != 0))
                return null;

            Byte[] bytes = new Byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!Uri.IsHexDigit(digits[2 * i]) || !Uri.IsHexDigit(digits[2 * i + 1]))
                    return null;
                bytes[i] = Convert.ToByte(digits.Substring(2 * i, 2), 16);
            }

            return bytes;
        }
    }
}
