/*
 * Builds monitor packets byte by byte and checks how TcDALIMonitorPacket turns each frame type
 * into the text fields of its CommandFormatter, and which packets it refuses with
 * ArgumentException. Packet lays out the header, and Decode is the shortcut when only the
 * formatter is checked. Packets are not decoded independently: an ENABLE DEVICE TYPE 8 frame
 * changes how the following frame is read. The assembly attribute below makes every test in the
 * assembly run one after another.
 */
using System;
using TcCommunicationMonitorVSIX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TcCommunicationMonitorVSIX.Tests
{
    /// <summary>
    /// Decoding, from packet bytes through TcDALIMonitorPacket and its CommandFormatter.
    /// </summary>
    public class PacketTests
    {
        /// <summary>
        /// Builds a monitor packet as the controller sends it: the header, then the given bytes
        /// (data onwards) at offset 22, or at 14 for an event, with Length set to the whole size.
        /// </summary>
        internal static Byte[] Packet(Byte frameType, UInt64 messageHandle, params Byte[] tail)
        {
            // Events carry no message handle, so their data starts 8 bytes earlier; an event with
            // a 3-byte tail is 17 bytes long, and a 16-bit frame with a 5-byte tail is 27.
            int start = (frameType == 0x03) ? 14 : 22;
            Byte[] bytes = new Byte[start + tail.Length];
            // Length covers the whole packet, header included, in the byte order BitConverter
            // gives.
            BitConverter.GetBytes((UInt32)bytes.Length).CopyTo(bytes, 0);
            bytes[4] = frameType;
            bytes[5] = 1;
            // Fixed header values; the 1000 at offset 6 is what the monitor control shows in its
            // first column.
            BitConverter.GetBytes(1000u).CopyTo(bytes, 6);
            BitConverter.GetBytes(3u).CopyTo(bytes, 10);
            if (frameType != 0x03)
                BitConverter.GetBytes(messageHandle).CopyTo(bytes, 14);
            tail.CopyTo(bytes, start);
            return bytes;
        }

        private static IDALICommandFormatter Decode(params Byte[] packet)
        {
            return new TcDALIMonitorPacket(packet).CommandFormatter;
        }

        [Fact]
        public void Decodes16BitForwardFrames()
        {
            // The bytes after the data here are the instance path text, read back as P1.
            TcDALIMonitorPacket dapc = new TcDALIMonitorPacket(Packet(0x00, 7, 0x04, 0xFE, 0x05, (Byte)'P', (Byte)'1'));
            Assert.Equal("DALI 16 Bit", dapc.CommandFormatter.FrameType);
            Assert.Equal("7", dapc.CommandFormatter.MessageHandle);
            Assert.Equal("A2", dapc.CommandFormatter.Address);
            Assert.Equal("DAPC 254 (100.0 %)", dapc.CommandFormatter.Command);
            Assert.Equal("R|W", dapc.CommandFormatter.Attributes);
            Assert.Equal(string.Empty, dapc.CommandFormatter.ErrorId);
            Assert.Equal("P1", dapc.InstancePath);

            IDALICommandFormatter dtr0 = Decode(Packet(0x00, 7, 0xA3, 0x1F, 0x00));
            Assert.Equal("Bcast", dtr0.Address);
            Assert.Equal("DTR0 = 31 (0x1F)", dtr0.Command);

            // ENABLE DEVICE TYPE 8 gives the next frame's opcode 224 its type 8 meaning, once.
            Assert.Equal("ENABLE DEVICE TYPE 8", Decode(Packet(0x00, 7, 0xC1, 0x08, 0x00)).Command);
            // Address byte 0x01 shows as A0; the three decodes must run in this order for the
            // enable to reach the right frame.
            IDALICommandFormatter coordinate = Decode(Packet(0x00, 8, 0x01, 0xE0, 0x00));
            Assert.Equal("A0", coordinate.Address);
            Assert.Equal("SET TEMPORARY x-COORDINATE", coordinate.Command);
            Assert.Equal("?", Decode(Packet(0x00, 9, 0x01, 0xE0, 0x00)).Command);
        }

        [Fact]
        public void Decodes24BitFrames()
        {
            IDALICommandFormatter instance = Decode(Packet(0x01, 5, 0x0B, 0x83, 0x80, 0x02));
            Assert.Equal("DALI 24 Bit", instance.FrameType);
            Assert.Equal("A5, iG3", instance.Address);
            Assert.Equal("QUERY INSTANCE TYPE", instance.Command);
            Assert.Equal("P", instance.Attributes);

            IDALICommandFormatter device = Decode(Packet(0x01, 5, 0xFF, 0xFE, 0x00, 0x00));
            Assert.Equal("Bcast", device.Address);
            Assert.Equal("IDENTIFY DEVICE", device.Command);
        }

        [Fact]
        public void Decodes8BitResponses()
        {
            // A response carries a data byte 0x2A and an error byte 0x0A, each shown in decimal
            // and hex; it has no address and no instance path.
            TcDALIMonitorPacket response = new TcDALIMonitorPacket(Packet(0x02, 9, 0x2A, 0x0A, 0x00, 0x00, 0x00));
            Assert.Equal("DALI 8 Bit Response", response.CommandFormatter.FrameType);
            Assert.Equal("9", response.CommandFormatter.MessageHandle);
            Assert.Equal(string.Empty, response.CommandFormatter.Address);
            Assert.Equal("42 (0x2A)", response.CommandFormatter.Command);
            Assert.Equal("10 (0xA)", response.CommandFormatter.ErrorId);
            Assert.Null(response.InstancePath);
        }

        [Fact]
        public void Decodes24BitEvents()
        {
            // The second and third data bytes form one number: 0x01 and 0x2C give 0x12C = 300,
            // while 0x02 and 0x2C give 0x22C = 556.
            IDALICommandFormatter notification = Decode(Packet(0x03, 0, 0x02, 0x01, 0x2C));
            Assert.Equal("DALI 24 Bit Event", notification.FrameType);
            Assert.Equal(string.Empty, notification.MessageHandle);
            Assert.Equal("A1, iT0", notification.Address);
            Assert.Equal("Input Notification 300 (0x12C)", notification.Command);
            Assert.Equal("Input Notification 556 (0x22C)", Decode(Packet(0x03, 0, 0x02, 0x02, 0x2C)).Command);
        }

        [Fact]
        public void EventInstanceGroupsRunFrom0To31()
        {
            // First data bytes 0xC0 and 0xFE select instance groups 0 and 31, the two ends of the
            // range.
            Assert.Equal("iG0, iT0", Decode(Packet(0x03, 0, 0xC0, 0x00, 0x05)).Address);
            Assert.Equal("iG31, iT0", Decode(Packet(0x03, 0, 0xFE, 0x00, 0x05)).Address);
        }

        [Fact]
        public void RefusesMalformedPackets()
        {
            // Sixteen zero bytes, whose stated Length is 0, are refused.
            Assert.Throws<ArgumentException>(() => new TcDALIMonitorPacket(new Byte[16]));

            Byte[] frameType = Packet(0x03, 0, 0x02, 0x01, 0x2C);
            // Only this byte differs from a valid event, so the refusal comes from frame type 0x04
            // alone.
            frameType[4] = 0x04;
            Assert.Throws<ArgumentException>(() => new TcDALIMonitorPacket(frameType));

            // Each packet is valid except for its stated Length: the 16-bit frame is 25 bytes but
            // claims 24 or 281, the 24-bit frame is 26 but claims 25, the response is 27 but
            // claims 26, and the event is 17 but claims 18.
            Assert.Throws<ArgumentException>(() => new TcDALIMonitorPacket(WithLength(Packet(0x00, 1, 0x04, 0xFE, 0x00), 24)));
            Assert.Throws<ArgumentException>(() => new TcDALIMonitorPacket(WithLength(Packet(0x00, 1, 0x04, 0xFE, 0x00), 281)));
            Assert.Throws<ArgumentException>(() => new TcDALIMonitorPacket(WithLength(Packet(0x01, 1, 0x0B, 0xFE, 0x00, 0x00), 25)));
            Assert.Throws<ArgumentException>(() => new TcDALIMonitorPacket(WithLength(Packet(0x02, 1, 0x2A, 0x00, 0x00, 0x00, 0x00), 26)));
            Assert.Throws<ArgumentException>(() => new TcDALIMonitorPacket(WithLength(Packet(0x03, 0, 0x02, 0x01, 0x2C), 18)));

            // A 16-bit frame whose message handle is 0 is refused.
            Assert.Throws<ArgumentException>(() => new TcDALIMonitorPacket(Packet(0x00, 0, 0x04, 0xFE, 0x00)));
        }

        private static Byte[] WithLength(Byte[] packet, UInt32 length)
        {
            // Overwrites only the Length field, in place, and returns the same array.
            BitConverter.GetBytes(length).CopyTo(packet, 0);
            return packet;
        }

        [Fact]
        public void LevelTextAtItsEdges()
        {
            // Levels 0 and 254 are the ends of the percent scale and 1 is its smallest step, while
            // 255 is shown as MASK instead of a percentage.
            Assert.Equal("0.0 %", TcDALIHelper.ToLightLevelPercent(0));
            Assert.Equal("0.1 %", TcDALIHelper.ToLightLevelPercent(1));
            Assert.Equal("100.0 %", TcDALIHelper.ToLightLevelPercent(254));
            Assert.Equal("MASK", TcDALIHelper.ToLightLevelPercent(255));
        }
    }
}
