namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcDALICommandFormatter24BitEvent class.
    /// </summary>
    public class TcDALICommandFormatter24BitEvent : TcDALICommandFormatter, IDALICommandFormatter
    {
        // ******************************************************************************
		/// <summary>
		/// The default constructor is local.
		/// </summary>
        private TcDALICommandFormatter24BitEvent()
        {
        }

        // ******************************************************************************
		/// <summary>
		/// Initializes a new instance using the given monitor packet.
		/// </summary>
        /// <param name="monitorPacket">
		/// Reference to monitor packet.
		/// </param>
        public TcDALICommandFormatter24BitEvent(TcDALIMonitorPacket monitorPacket) : base(monitorPacket)
        {
        }

        // ******************************************************************************
		/// <summary>
		/// Get frame type : DALI 24 Bit Event.
		/// </summary>
		/// <returns>
		/// Returns frame type as string.
		/// </returns>
        public override string FrameType
        {
            get
            {
                return "DALI 24 Bit Event";
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get device, group, instance or instance group address of event frame for displaying address property.
		/// </summary>
		/// <returns>
		/// Returns address as string.
		/// </returns>
        public override string Address
        {
            get
            {
                // Event frames use a different layout from command frames. Bit 0 of Data[0] is
                // clear here, and bit 7 of Data[1] chooses between instance type and instance
                // number. The first field is taken from bits 1-6, or from bits 1-5 for an instance
                // group, whose bit 6 belongs to the scheme; the second, 0-31, from bits 2-6.
                if (((monitorPacket.Data[0] & 0x81) == 0x00) && ((monitorPacket.Data[1] & 0x80) == 0x00))
                {
                    // Device, instance type
                    return string.Format("A{0}, iT{1}", (monitorPacket.Data[0] & 0x7E) >> 1, (monitorPacket.Data[1] & 0x7C) >> 2);
                }
                else if (((monitorPacket.Data[0] & 0x81) == 0x00) && ((monitorPacket.Data[1] & 0x80) == 0x80))
                {
                    // Device, instance number
                    return string.Format("A{0}, iN{1}", (monitorPacket.Data[0] & 0x7E) >> 1, (monitorPacket.Data[1] & 0x7C) >> 2);
                }
                else if (((monitorPacket.Data[0] & 0xC1) == 0x80) && ((monitorPacket.Data[1] & 0x80) == 0x00))
                {
                    // Group, instance type
                    return string.Format("G{0}, iT{1}", (monitorPacket.Data[0] & 0x7E) >> 1, (monitorPacket.Data[1] & 0x7C) >> 2);
                }
                else if (((monitorPacket.Data[0] & 0xC1) == 0x80) && ((monitorPacket.Data[1] & 0x80) == 0x80))
                {
                    // Instance type, instance number
                    return string.Format("iT{0}, iN{1}", (monitorPacket.Data[0] & 0x7E) >> 1, (monitorPacket.Data[1] & 0x7C) >> 2);
                }
                else if (((monitorPacket.Data[0] & 0xC1) == 0xC0) && ((monitorPacket.Data[1] & 0x80) == 0x00))
                {
                    // Instance group, instance type
                    return string.Format("iG{0}, iT{1}", (monitorPacket.Data[0] & 0x3E) >> 1, (monitorPacket.Data[1] & 0x7C) >> 2);
                }
                else if ((monitorPacket.Data[0] == 0xFE) && ((monitorPacket.Data[1] & 0xE0) == 0xE0))
                {
                    // Check for device or group
                    string addr = string.Empty;

                    // A power cycle event has Data[0] 0xFE and top bits 111 in Data[1]. Bit 4
                    // marks a valid group in the low four bits, and bit 6 of Data[2] marks a valid
                    // short address in its low six bits. If neither flag is set, the result is an
                    // empty string.
                    if ((monitorPacket.Data[1] & 0x10) == 0x10)
                    {
                        // Group
                        addr = string.Format("G{0}", (monitorPacket.Data[1] & 0x0F));
                    }

                    if ((monitorPacket.Data[2] & 0x40) == 0x40)
                    {
                        // Device
                        addr += (addr == string.Empty) ? string.Format("A{0}", (monitorPacket.Data[2] & 0x3F)) : string.Format(", A{0}", (monitorPacket.Data[2] & 0x3F));
                    }

                    return addr;
                }
                else
                {
                    // Not supported
                    return "?";
                }
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get command and its definition by checking data bytes.
		/// </summary>
		/// <returns>
		/// Returns command as string.
		/// </returns>
        public override string Command
        {
            get
            {
                // The same five address patterns as in Address. Keep both lists in sync.
                if (((monitorPacket.Data[0] & 0x81) == 0x00) && ((monitorPacket.Data[1] & 0x80) == 0x00)
                    || ((monitorPacket.Data[0] & 0x81) == 0x00) && ((monitorPacket.Data[1] & 0x80) == 0x80)
                    || ((monitorPacket.Data[0] & 0xC1) == 0x80) && ((monitorPacket.Data[1] & 0x80) == 0x00)
                    || ((monitorPacket.Data[0] & 0xC1) == 0x80) && ((monitorPacket.Data[1] & 0x80) == 0x80)
                    || ((monitorPacket.Data[0] & 0xC1) == 0xC0) && ((monitorPacket.Data[1] & 0x80) == 0x00))
                {
                    // The notification value is 10 bits: bits 1-0 of Data[1] above the 8 bits of
                    // Data[2]. For example, Data[1]=0x01 and Data[2]=0x2C give 300 (0x12C).
                    return string.Format("Input Notification {0} (0x{1:X3})", ((monitorPacket.Data[1] & 0x03) << 8) | monitorPacket.Data[2], ((monitorPacket.Data[1] & 0x03) << 8) | monitorPacket.Data[2]);
                }
                else if ((monitorPacket.Data[0] == 0xFE) && ((monitorPacket.Data[1] & 0xE0) == 0xE0))
                {
                    return "Power Cycle Notification";
                }
                else
                {
                    return "?";
                }
            }
        }
    }
}
