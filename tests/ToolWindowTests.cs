/*
 * Checks the DALI monitor tool window and its control end to end. The first test creates the
 * window and checks its caption and content. The second sends UDP datagrams to the control's
 * MonitorPort on the loopback address and waits for rows to appear in its list. Each accepted
 * packet gives one row, with its columns in the order of the decoded fields.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Windows.Forms;
using TcCommunicationMonitorVSIX;
using Xunit;

namespace TcCommunicationMonitorVSIX.Tests
{
    /// <summary>
    /// The tool window and its control, as Visual Studio creates them.
    /// </summary>
    public class ToolWindowTests
    {
        [Fact]
        public void ToolWindowShowsTheMonitorControl()
        {
            TcDALIMonitor monitor = new TcDALIMonitor();
            // The window's content is a Control and is disposed when the test ends.
            using ((Control)monitor.Window)
            {
                Assert.Equal("DALI Monitor", monitor.Caption);
                Assert.IsType<TcDALIMonitorControl>(monitor.Window);
            }
        }

        [Fact]
        public void ControlListsEachReceivedPacketAndSkipsRefusedOnes()
        {
            using (TcDALIMonitorControl control = new TcDALIMonitorControl())
            using (UdpClient controller = new UdpClient())
            {
                // The list is taken to be the control's first child.
                ListView rows = (ListView)control.Controls[0];

                Send(controller, PacketTests.Packet(0x00, 7, 0xC1, 0x08, 0x05, (Byte)'P', (Byte)'1'));
                WaitForRows(rows, 1);
                // Columns: the header value 1000 from offset 6, then frame type, handle, address,
                // command, attributes, an empty error id and the instance path.
                Assert.Equal(new[] { "1000", "DALI 16 Bit", "7", "Bcast", "ENABLE DEVICE TYPE 8", "R|W", "", "P1" }, Texts(rows.Items[0]));

                // A refused datagram and one shorter than its stated Length add no row, and the
                // device type enabled above still applies.
                Send(controller, new Byte[16]);
                // Built as 25 bytes and cut to 22 while its Length still says 25, so only the
                // header arrives; it also carries opcode 0xE0, which would take the once-only type
                // 8 meaning if it were decoded.
                Byte[] shortened = PacketTests.Packet(0x00, 9, 0x01, 0xE0, 0x05);
                Array.Resize(ref shortened, 22);
                Send(controller, shortened);
                Send(controller, PacketTests.Packet(0x00, 8, 0x01, 0xE0, 0x00));
                // Two rows show that both bad datagrams were skipped, and the second row's command
                // column shows that the type 8 meaning survived them.
                WaitForRows(rows, 2);
                Assert.Equal("SET TEMPORARY x-COORDINATE", rows.Items[1].SubItems[4].Text);
            }
        }

        private static void Send(UdpClient controller, Byte[] packet)
        {
            controller.Send(packet, packet.Length, "127.0.0.1", TcDALIMonitorControl.MonitorPort);
        }

        private static void WaitForRows(ListView rows, int count)
        {
            Stopwatch waited = Stopwatch.StartNew();
            // Application.DoEvents runs pending window messages while the test waits; after 5
            // seconds the count check fails the test instead of letting it hang.
            while ((rows.Items.Count < count) && (waited.ElapsedMilliseconds < 5000))
            {
                Application.DoEvents();
            }
            Assert.Equal(count, rows.Items.Count);
        }

        private static string[] Texts(ListViewItem row)
        {
            string[] texts = new string[row.SubItems.Count];
            for (int i = 0; i < texts.Length; i++)
                texts[i] = row.SubItems[i].Text;
            return texts;
        }
    }
}
