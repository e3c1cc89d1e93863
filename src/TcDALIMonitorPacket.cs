/*
 * Parses one monitor record from a byte array into read-only properties and creates the formatter
 * that turns it into text. The header holds Length at bytes 0-3, the frame type at 4, the command
 * priority at 5, the timestamp at 6-9 and the connection handle at 10-13. The frame type then
 * fixes where the data bytes, message handle, attributes, error id and instance path sit.
 * Multi-byte fields are read with BitConverter in the machine's byte order. The formatter receives
 * this packet and reads its properties later, so every field is set before the formatter is
 * created.
 */
using System;
using System.Text;

namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcDALIMonitorPacket class.
    /// </summary>
    public class TcDALIMonitorPacket
    {
        // ******************************************************************************
		/// <summary>
		/// Initializes a new instance of the TcDALIMonitorPacket class.
		/// </summary>
        private TcDALIMonitorPacket()
        {
            // These defaults cover fields that a frame type does not read: event frames keep
            // MessageHandle 0, and response and event frames keep Attributes 0 and a null
            // InstancePath.
            Length = 0;
            FrameType = 0;
            CommandPriority = 1;
            Timestamp = 0;
            ConnectionHandle = 0;
            MessageHandle = 0;
            ErrorId = 0;
            Data = null;
            Attributes = 0;
            InstancePath = null;
            CommandFormatter = null;
        }

        // ******************************************************************************
		/// <summary>
		/// Initializes a new instance of the TcDALIMonitorPacket class using a byte array containing a monitor packet.
		/// </summary>
		/// <param name="dataStream">
		/// The byte stream containing the monitor packet.
		/// </param>
		/// <exception cref="ArgumentNullException">Parameter value cannot be null.</exception>
		/// <exception cref="ArgumentException">
		///     FrameType
		///     Length
		///     MessageHandle
		/// </exception>
        public TcDALIMonitorPacket(Byte[] dataStream) : this()
        {
            if (dataStream == null)
                throw new ArgumentNullException("dataStream");

            // Valid size of monitor packet
            if (dataStream.Length < 17)
                throw new ArgumentException("Length");

            // Length is the value stated in the header, not the array size. The cases below read
            // up to Length bytes, so an array shorter than that is refused.
            Length = BitConverter.ToUInt32(dataStream, 0);
            if (dataStream.Length < Length)
                throw new ArgumentException("Length");

            FrameType = dataStream[4];
            // Only 0x00-0x03 pass this check, and each of these values has its own layout below.
            if (FrameType > 0x03)
                throw new ArgumentException("FrameType");

            CommandPriority = dataStream[5];
            Timestamp = BitConverter.ToUInt32(dataStream, 6);
            ConnectionHandle = BitConverter.ToUInt32(dataStream, 10);

            switch (FrameType)
            {
                case 0x00: // DALI 16 bit
                    {
                        // 25 bytes cover the 14-byte header, the 8-byte handle at 14, two data
                        // bytes at 22-23 and the attribute byte at 24; the upper bound leaves room
                        // for at most 255 bytes of instance path.
                        if ((Length < 25) || (Length > 280))
                            throw new ArgumentException("Length");

                        MessageHandle = BitConverter.ToUInt64(dataStream, 14);
                        if (MessageHandle == 0)
                            throw new ArgumentException("MessageHandle");

                        Data = new Byte[2];
                        Data[0] = dataStream[22];
                        Data[1] = dataStream[23];

                        Attributes = dataStream[24];
                        // The path is decoded as ASCII from byte 25 up to Length, so a Length of
                        // 30 gives a 5-character path and a Length of 25 gives an empty one.
                        InstancePath = (Length > 25) ? Encoding.ASCII.GetString(dataStream, 25, (int)Length - 25) : string.Empty;

                        CommandFormatter = new TcDALICommandFormatter16Bit(this);
                        break;
                    }
                case 0x01: // DALI 24 Bit
                    {
                        // The extra data byte moves the attribute byte to 25 and the path to 26,
                        // so both bounds are one higher than for 16-bit frames.
                        if ((Length < 26) || (Length > 281))
                            throw new ArgumentException("Length");

                        MessageHandle = BitConverter.ToUInt64(dataStream, 14);
                        if (MessageHandle == 0)
                            throw new ArgumentException("MessageHandle");

                        Data = new Byte[3];
                        Data[0] = dataStream[22];
                        Data[1] = dataStream[23];
                        Data[2] = dataStream[24];

                        Attributes = dataStream[25];
                        InstancePath = (Length > 26) ? Encoding.ASCII.GetString(dataStream, 26, (int)Length - 26) : string.Empty;

                        CommandFormatter = new TcDALICommandFormatter24Bit(this);
                        break;
                    }
                case 0x02: // DALI 8 Bit Response
                    {
                        // 27 is 22 plus one data byte plus the four-byte error id at 23-26; this
                        // frame has no attribute byte and no path.
                        if (Length != 27)
                            throw new ArgumentException("Length");

                        MessageHandle = BitConverter.ToUInt64(dataStream, 14);
                        if (MessageHandle == 0)
                            throw new ArgumentException("MessageHandle");

                        Data = new Byte[1];
                        Data[0] = dataStream[22];

                        ErrorId = BitConverter.ToUInt32(dataStream, 23);
                        CommandFormatter = new TcDALICommand8BitResponse(this);
                        break;
                    }
                case 0x03: // DALI 24 Bit Event
                    {
                        // Event frames have no message handle, and their three data bytes follow
                        // the header directly at 14-16. That is why 17 is both the minimum array
                        // size and the only Length accepted here.
                        if (Length != 17)
                            throw new ArgumentException("Length");

                        Data = new Byte[3];
                        Data[0] = dataStream[14];
                        Data[1] = dataStream[15];
                        Data[2] = dataStream[16];

                        CommandFormatter = new TcDALICommandFormatter24BitEvent(this);
                        break;
                    }
                default:
                    throw new ArgumentException("FrameType");
            }
        }

        public UInt32 Length { get; private set; }

        public Byte FrameType { get; private set; }

        public Byte CommandPriority { get; private set; }

        public UInt32 Timestamp { get; private set; }

        public UInt32 ConnectionHandle { get; private set; }

        public UInt64 MessageHandle { get; private set; }

        public UInt32 ErrorId { get; private set; }

        /// <summary>
        /// Holds 2, 3, 1 or 3 bytes for frame types 0x00, 0x01, 0x02 and 0x03 respectively.
        /// </summary>
        public Byte[] Data { get; private set; }

        public Byte Attributes { get; private set; }

        public String InstancePath { get; private set; }

        public IDALICommandFormatter CommandFormatter { get; private set; }

        // ******************************************************************************
		/// <summary>
		/// Overrides ToString method.
		/// </summary>
		/// <returns>
		/// Packet string.
		/// </returns>
        public override string ToString()
        {
            // CommandPriority, ConnectionHandle and Data are left out of this text, and a null
            // InstancePath, as in response and event frames, prints as empty.
            return string.Format("Length: {0} / FrameType: {1} / Timestamp: {2} / MessageHandle: {3} / ErrorId: {4} / InstancePath: {5}",
                Length, FrameType, Timestamp, MessageHandle, ErrorId, InstancePath ?? string.Empty);
        }
    }
}
