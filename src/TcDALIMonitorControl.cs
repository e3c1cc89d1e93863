using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcDALIMonitorControl class, the content of the DALI Monitor tool window. From its
    /// creation until it is disposed it receives monitor packets, one UDP datagram each, and lists
    /// them one row each in arrival order.
    /// </summary>
    public class TcDALIMonitorControl : UserControl
    {
        /// <summary>
        /// The UDP port on which the DALI controller sends its monitor packets.
        /// </summary>
        public const int MonitorPort = 55825;

        private readonly ListView packetList;

        private readonly UdpClient udpClient;

        // ******************************************************************************
        /// <summary>
        /// Initializes a new instance of the TcDALIMonitorControl class and starts listening.
        /// </summary>
        public TcDALIMonitorControl()
        {
            packetList = new ListView();
            packetList.Dock = DockStyle.Fill;
            packetList.View = View.Details;
            packetList.Columns.Add("Timestamp", 90);
            packetList.Columns.Add("Frame Type", 130);
            packetList.Columns.Add("Message Handle", 100);
            packetList.Columns.Add("Address", 100);
            packetList.Columns.Add("Command", 260);
            packetList.Columns.Add("Attributes", 70);
            packetList.Columns.Add("Error Id", 70);
            packetList.Columns.Add("Instance Path", 200);
            Controls.Add(packetList);

            // The handle is created here, on the UI thread, so that the receiving thread can hand
            // each packet to it from the first one on.
            CreateHandle();

            udpClient = new UdpClient(new IPEndPoint(IPAddress.Any, MonitorPort));
            Thread receiveThread = new Thread(Receive);
            receiveThread.IsBackground = true;
            receiveThread.Start();
        }

        // ******************************************************************************
        /// <summary>
        /// Receives datagrams until the control is disposed. Each is parsed here, and one that the
        /// parser refuses, such as one shorter than the Length it states, is skipped; each packet
        /// is handed to the UI thread in arrival order.
        /// </summary>
        private void Receive()
        {
            try
            {
                IPEndPoint sender = null;
                while (true)
                {
                    TcDALIMonitorPacket packet;
                    try
                    {
                        packet = new TcDALIMonitorPacket(udpClient.Receive(ref sender));
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }

                    BeginInvoke(new Action<TcDALIMonitorPacket>(AddRow), packet);
                }
            }
            catch (SocketException)
            {
            }
            catch (InvalidOperationException)
            {
                // Also an ObjectDisposedException: the control or its client was disposed.
            }
        }

        // ******************************************************************************
        /// <summary>
        /// Adds the row of one packet. Each formatter text is read once, on the UI thread and in
        /// arrival order, since the 16-bit formatter keeps state across frames.
        /// </summary>
        /// <param name="packet">
        /// The parsed monitor packet.
        /// </param>
        private void AddRow(TcDALIMonitorPacket packet)
        {
            IDALICommandFormatter formatter = packet.CommandFormatter;
            packetList.Items.Add(new ListViewItem(new string[]
            {
                string.Format("{0}", packet.Timestamp),
                formatter.FrameType,
                formatter.MessageHandle,
                formatter.Address,
                formatter.Command,
                formatter.Attributes,
                formatter.ErrorId,
                packet.InstancePath ?? string.Empty
            }));
        }

        // ******************************************************************************
        /// <summary>
        /// Stops listening and releases the port.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                udpClient.Close();
            }

            base.Dispose(disposing);
        }
    }
}
