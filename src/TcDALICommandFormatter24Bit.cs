/*
 * Turns the three data bytes of a 24-bit DALI monitor frame into display text. Address reads
 * Data[0] for the device part (short address, group, the two broadcast values or a special
 * command) and adds an instance part taken from Data[1] by GetInstanceAddress. Command picks a
 * name from Data[0] for special commands, and otherwise from Data[1] and Data[2]. Attributes turns
 * flag bits of the packet into letters. Every member reads the monitorPacket passed to the base at
 * construction each time it is called, and nothing is cached, so the properties can be read in any
 * order; TcDALIMonitorPacket builds this formatter only for frame type 0x01, with a three-byte
 * Data array.
 */
namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcDALICommandFormatter24Bit class.
    /// </summary>
    public class TcDALICommandFormatter24Bit : TcDALICommandFormatter, IDALICommandFormatter
    {
        // ******************************************************************************
		/// <summary>
		/// The default constructor is local.
		/// </summary>
        private TcDALICommandFormatter24Bit()
        {
        }

        // ******************************************************************************
		/// <summary>
		/// Initializes a new instance using the given monitor packet.
		/// </summary>
        /// <param name="monitorPacket">
		/// Reference to monitor packet.
		/// </param>
        public TcDALICommandFormatter24Bit(TcDALIMonitorPacket monitorPacket) : base(monitorPacket)
        {
        }

        // ******************************************************************************
		/// <summary>
		/// Get the frame type.
		/// Frame Type : DALI 24 Bit.
		/// </summary>
		/// <returns>
		/// Returns frame type as string.
		/// </returns>
        public override string FrameType
        {
            get
            {
                // The label is fixed and does not depend on the frame bytes, so it stays the same
                // even when Address or Command fall back to "?".
                return "DALI 24 Bit";
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get the message handle for displaying message handle.
		/// </summary>
		/// <returns>
		/// Returns the message handle.
		/// </returns>
        public override string MessageHandle
        {
            get
            {
                // The 64-bit handle is printed in decimal only; for packets built by
                // TcDALIMonitorPacket it is never 0, because the parser rejects a zero handle for
                // this frame type.
                return string.Format("{0}", monitorPacket.MessageHandle);
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get address by checking data byte.
		/// </summary>
		/// <returns>
		/// Returns address as string.
		/// </returns>
        public override string Address
        {
            // Data[0] is tested against short address, group, the two broadcast values and special
            // commands, in that order. Every addressed form appends GetInstanceAddress, which
            // reads Data[1]. 0xFD and 0xFF pass the group test by because their bit 6 is set. They
            // also miss the special-command test because their bit 5 is set, so each reaches its
            // own exact comparison.
            get
            {
                // A short address has bit 7 clear and bit 0 set, with 0-63 in bits 1-6: 0x0B gives
                // (0x0A >> 1) = 5, shown as "A5" plus the instance part. A group has bits 7, 6 and
                // 0 as 1, 0 and 1, with 0-31 in bits 1-5: 0x85 gives (0x04 >> 1) = 2, shown as
                // "G2". A byte with bit 0 clear matches none of the tests and ends as "?".
                if ((monitorPacket.Data[0] & 0x81) == 0x01)
                {
                    // Short address
                    return string.Format("A{0}{1}", ((monitorPacket.Data[0] & 0x7E) >> 1), GetInstanceAddress());
                }
                else if ((monitorPacket.Data[0] & 0xC1) == 0x81)
                {
                    // Group address
                    return string.Format("G{0}{1}", ((monitorPacket.Data[0] & 0x3E) >> 1), GetInstanceAddress());
                }
                else if (monitorPacket.Data[0] == 0xFD)
                {
                    // Broadcast unaddressed
                    return string.Format("BcastU{0}", GetInstanceAddress());
                }
                else if (monitorPacket.Data[0] == 0xFF)
                {
                    // Broadcast
                    return string.Format("Bcast{0}", GetInstanceAddress());
                }
                else if ((monitorPacket.Data[0] & 0xE1) == 0xC1)
                {
                    // Special commands
                    switch (monitorPacket.Data[0])
                    {
                        // Special commands have bits 7-5 as 110 and bit 0 set, which means odd
                        // values from 0xC1 to 0xDF. Only the four opcodes that Command also
                        // decodes return "Bcast". They get no instance part, because Command reads
                        // Data[1] and Data[2] as opcode and operand bytes for them rather than as
                        // an instance byte.
                        case 0xC1: // TERMINATE
                            return "Bcast";
                        case 0xC5: // DIRECT WRITE MEMORY (DTR1)
                            return "Bcast";
                        case 0xC7: // DTR1:DTR0
                            return "Bcast";
                        case 0xC9: // DTR2:DTR1
                            return "Bcast";
                        default:
                            // Reached for the other odd values from 0xCB to 0xDF. Command still
                            // names these from its addressed-command tables, so Address can be "?"
                            // while Command shows a name.
                            return "?";
                    }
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
		/// Get command and its definition by checking data byte.
		/// </summary>
		/// <returns>
		/// Returns command and definition as string.
		/// </returns>
        public override string Command
        {
            // The lookup has three levels. Data[0] first separates the special commands 0xC1,
            // 0xC5, 0xC7 and 0xC9. Under 0xC1, Data[1] is the opcode and Data[2] its operand.
            // Every other Data[0] is treated as an addressed command whose opcode is Data[2]: it
            // is read from the device table when Data[1] is 0xFE and from the instance table
            // otherwise. Unknown codes at any level give "?".
            get
            {
                switch (monitorPacket.Data[0])
                {
                    // Data[1] selects the command here; where an operand is printed it is Data[2],
                    // and the commands without one ignore Data[2].
                    case 0xC1: // TERMINATE
                        switch (monitorPacket.Data[1])
                        {
                            case 0x00: // TERMINATE
                                return "TERMINATE";
                            case 0x01: // INITIALISE
                                return string.Format("INITIALISE {0}", monitorPacket.Data[2]);
                            case 0x02: // RANDOMISE
                                return "RANDOMISE";
                            case 0x03: // COMPARE
                                return "COMPARE";
                            case 0x04: // WITHDRAW
                                return "WITHDRAW";
                            case 0x05: // SEARCHADDRH
                                // Operands are printed as decimal and then as two-digit hex, so a
                                // Data[2] of 200 becomes "SEARCHADDRH 200 (0xC8)".
                                return string.Format("SEARCHADDRH {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            case 0x06: // SEARCHADDRM
                                return string.Format("SEARCHADDRM {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            case 0x07: // SEARCHADDRL
                                return string.Format("SEARCHADDRL {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            case 0x08: // PROGRAM SHORT ADDRESS
                                return string.Format("PROGRAM SHORT ADDRESS {0}", monitorPacket.Data[2]);
                            case 0x09: // VERIFY SHORT ADDRESS
                                return string.Format("VERIFY SHORT ADDRESS {0}", monitorPacket.Data[2]);
                            case 0x0A: // QUERY SHORT ADDRESS
                                return "QUERY SHORT ADDRESS";
                            case 0x20: // WRITE MEMORY LOCATION
                                // Only the written value, Data[2], comes from the frame; the
                                // memory location is not decoded, and the text only points to DTR1
                                // and DTR0.
                                return string.Format("WRITE MEMORY LOCATION (DTR1, DTR0) {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            case 0x21: // WRITE MEMORY LOCATION - NO REPLY
                                return string.Format("WRITE MEMORY LOCATION - NO REPLY (DTR1, DTR0) {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            case 0x30: // DTR0
                                // Shows the value loaded into the named register, for example
                                // Data[2] = 0x10 gives "DTR0 = 16 (0x10)".
                                return string.Format("DTR0 = {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            case 0x31: // DTR1
                                return string.Format("DTR1 = {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            case 0x32: // DTR2
                                return string.Format("DTR2 = {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            case 0x33: // SEND TESTFRAME
                                return string.Format("SEND TESTFRAME {0} (0x{1:X2})", monitorPacket.Data[2], monitorPacket.Data[2]);
                            default:
                                return "?";
                        }
                    // These three carry two operands, Data[1] and then Data[2], each in decimal
                    // and hex: for 0xC7 with Data[1] = 0x01 and Data[2] = 0xFF the text is
                    // "DTR1:DTR0 = 1 (0x01), 255 (0xFF)".
                    case 0xC5: // DIRECT WRITE MEMORY (DTR1)
                        return string.Format("DIRECT WRITE MEMORY (DTR1) {0} (0x{1:X2}), {2} (0x{3:X2})", monitorPacket.Data[1], monitorPacket.Data[1], monitorPacket.Data[2], monitorPacket.Data[2]);
                        case 0xC7: // DTR1:DTR0
                        return string.Format("DTR1:DTR0 = {0} (0x{1:X2}), {2} (0x{3:X2})", monitorPacket.Data[1], monitorPacket.Data[1], monitorPacket.Data[2], monitorPacket.Data[2]);
                        case 0xC9: // DTR2:DTR1
                        return string.Format("DTR2:DTR1 = {0} (0x{1:X2}), {2} (0x{3:X2})", monitorPacket.Data[1], monitorPacket.Data[1], monitorPacket.Data[2], monitorPacket.Data[2]);
                    // Every Data[0] not handled above lands here: short, group and broadcast
                    // addresses, and also the values Address shows as "?". The name comes only
                    // from Data[1] and Data[2]. A Data[1] of 0xFE is the same value that
                    // GetInstanceAddress turns into an empty instance part.
                    default:
                        // Check for device commands
                        if (monitorPacket.Data[1] == 0xFE)
                        {
                            // Device commands
                            switch (monitorPacket.Data[2])
                            {
                                // Opcodes here are the Data[2] byte of a device-level frame.
                                // Unlisted values, such as 0x02-0x0F, give "?". The brackets name
                                // the register a command takes its operand from, since this frame
                                // has no byte left for a value.
                                case 0x00: // IDENTIFY DEVICE
                                    return "IDENTIFY DEVICE";
                                case 0x01: // RESET POWER CYCLE SEEN
                                    return "RESET POWER CYCLE SEEN";
                                case 0x10: // RESET
                                    return "RESET";
                                case 0x11: // RESET MEMORY BANK
                                    return "RESET MEMORY BANK (DTR0)";
                                case 0x14:
                                    return "SET SHORT ADDRESS (DTR0)";
                                case 0x15:
                                    return "ENABLE WRITE MEMORY";
                                case 0x16:
                                    return "ENABLE APPLICATION CONTROLLER";
                                case 0x17:
                                    return "DISABLE APPLICATION CONTROLLER";
                                case 0x18:
                                    return "SET OPERATING (DTR0)";
                                case 0x19:
                                    return "ADD TO DEVICE GROUPS 0-15 (DTR2:DTR1)";
                                case 0x1A:
                                    return "ADD TO DEVICE GROUPS 16-31 (DTR2:DTR1)";
                                case 0x1B:
                                    return "REMOVE FROM DEVICE GROUPS 0-15 (DTR2:DTR1)";
                                case 0x1C:
                                    return "REMOVE FROM DEVICE GROUPS 16-31 (DTR2:DTR1)";
                                case 0x1D:
                                    return "START QUIESCENT MODE";
                                case 0x1E:
                                    return "STOP QUIESCENT MODE";
                                case 0x1F:
                                    return "ENABLE POWER CYCLE NOTIFICATION";
                                case 0x20:
                                    return "DISABLE POWER CYCLE NOTIFICATION";
                                case 0x21:
                                    return "SAVE PERSISTENT VARIABLES";
                                case 0x30:
                                    return "QUERY DEVICE STATUS";
                                case 0x31:
                                    return "QUERY APPLICATION CONTROLLER ERROR";
                                case 0x32:
                                    return "QUERY INPUT DEVICE ERROR";
                                case 0x33:
                                    return "QUERY MISSING SHORT ADDRESS";
                                case 0x34:
                                    return "QUERY VERSION NUMBER";
                                case 0x35:
                                    return "QUERY NUMBER OF INSTANCES";
                                case 0x36:
                                    return "QUERY CONTENT DTR0";
                                case 0x37:
                                    return "QUERY CONTENT DTR1";
                                case 0x38:
                                    return "QUERY CONTENT DTR2";
                                case 0x39:
                                    return "QUERY RANDOM ADDRESS (H)";
                                case 0x3A:
                                    return "QUERY RANDOM ADDRESS (M)";
                                case 0x3B:
                                    return "QUERY RANDOM ADDRESS (L)";
                                case 0x3C:
                                    return "READ MEMORY LOCATION (DTR1, DTR0)";
                                case 0x3D:
                                    return "QUERY APPLICATION CONTROL ENABLED";
                                case 0x3E:
                                    return "QUERY OPERATING MODE";
                                case 0x3F:
                                    return "QUERY MANUFACTURER SPECIFIC MODE";
                                case 0x40:
                                    return "QUERY QUIESCENT MODE";
                                case 0x41:
                                    return "QUERY DEVICE GROUPS 0-7";
                                case 0x42:
                                    return "QUERY DEVICE GROUPS 8-15";
                                case 0x43:
                                    return "QUERY DEVICE GROUPS 16-23";
                                case 0x44:
                                    return "QUERY DEVICE GROUPS 24-31";
                                case 0x45:
                                    return "QUERY POWER CYCLE NOTIFICATION";
                                case 0x46:
                                    return "QUERY DEVICE CAPABILITIES";
                                case 0x47:
                                    return "QUERY EXTENDED VERSION NUMBER (DTR0)";
                                case 0x48:
                                    return "QUERY RESET STATE";
                                default:
                                    return "?";
                            }
                        }
                        else
                        {
                            // Instance commands
                            switch (monitorPacket.Data[2])
                            {
                                // Standard application commands
                                case 0x00:
                                    // Any Data[1] other than 0xFE comes here, even bytes for which
                                    // GetInstanceAddress gives ", ?". Data[2] is then looked up in
                                    // ranges grouped by instance kind. The same text belongs to
                                    // several opcodes: SET REPORT TIMER (DTR0) is used for 0x10,
                                    // 0x22 and 0x30, and QUERY DEADTIME TIMER for 0x1D, 0x2C and
                                    // 0x3D. The name alone therefore does not show which range
                                    // matched.
                                    return "SET SHORT TIMER (DTR0)";
                                case 0x01:
                                    return "SET DOUBLE TIMER (DTR0)";
                                case 0x02:
                                    return "SET REPEAT TIMER (DTR0)";
                                case 0x03:
                                    return "SET STUCK TIMER (DTR0)";
                                case 0x0A:
                                    return "QUERY SHORT TIMER";
                                case 0x0B:
                                    return "QUERY SHORT TIMER MIN";
                                case 0x0C:
                                    return "QUERY DOUBLE TIMER";
                                case 0x0D:
                                    return "QUERY DOUBLE TIMER MIN";
                                case 0x0E:
                                    return "QUERY REPEAT TIMER";
                                case 0x0F:
                                    return "QUERY STUCK TIMER";

                                // Push button specific commands
                                case 0x10:
                                    return "SET REPORT TIMER (DTR0)";
                                case 0x11:
                                    return "SET DEADTIME TIMER (DTR0)";
                                case 0x1D:
                                    return "QUERY DEADTIME TIMER";
                                case 0x1E:
                                    return "QUERY REPORT TIMER";
                                case 0x1F:
                                    return "QUERY SWITCH";

                                // Absolute input device specific commands
                                case 0x20:
                                    return "CATCH MOVEMENT";
                                case 0x21:
                                    return "SET HOLD TIMER (DTR0)";
                                case 0x22:
                                    return "SET REPORT TIMER (DTR0)";
                                case 0x23:
                                    return "SET DEADTIME TIMER (DTR0)";
                                case 0x24:
                                    return "CANCEL HOLD TIMER";
                                case 0x2C:
                                    return "QUERY DEADTIME TIMER";
                                case 0x2D:
                                    return "QUERY HOLD TIMER";
                                case 0x2E:
                                    return "QUERY REPORT TIMER";
                                case 0x2F:
                                    return "QUERY CATCHING";

                                // Angular input device specific commands
                                case 0x30:
                                    return "SET REPORT TIMER (DTR0)";
                                case 0x31:
                                    return "SET HYSTERESIS (DTR0)";
                                case 0x32:
                                    return "SET DEADTIME TIMER (DTR0)";
                                case 0x33:
                                    return "SET HYSTERESIS MIN (DTR0)";
                                case 0x3C:
                                    return "QUERY HYSTERESIS MIN";
                                case 0x3D:
                                    return "QUERY DEADTIME TIMER";
                                case 0x3E:
                                    return "QUERY REPORT TIMER";
                                case 0x3F:
                                    return "QUERY HYSTERESIS";

                                // Input device commands - configuration
                                case 0x61:
                                    // The configuration range starts at 0x61; 0x60 is not listed
                                    // and gives "?".
                                    return "SET EVENT PRIORITY (DTR0)";
                                case 0x62:
                                    return "ENABLE INSTANCE";
                                case 0x63:
                                    return "DISABLE INSTANCE";
                                case 0x64:
                                    return "SET PRIMARY INSTANCE GROUP (DTR0)";
                                case 0x65:
                                    return "SET INSTANCE GROUP 1 (DTR0)";
                                case 0x66:
                                    return "SET INSTANCE GROUP 2 (DTR0)";
                                case 0x67:
                                    return "SET EVENT SCHEME (DTR0)";
                                case 0x68:
                                    return "SET EVENT FILTER (DTR0, DTR1, DTR2)";

                                // Input device commands - query 
                                case 0x80:
                                    // The query range skips 0x85 and 0x87, which give "?".
                                    return "QUERY INSTANCE TYPE";
                                case 0x81:
                                    return "QUERY RESOLUTION";
                                case 0x82:
                                    return "QUERY INSTANCE ERROR";
                                case 0x83:
                                    return "QUERY INSTANCE STATUS";
                                case 0x84:
                                    return "QUERY EVENT PRIORITY";
                                case 0x86:
                                    return "QUERY INSTANCE ENABLED";
                                case 0x88:
                                    return "QUERY PRIMARY INSTANCE GROUP";
                                case 0x89:
                                    return "QUERY INSTANCE GROUP 1";
                                case 0x8A:
                                    return "QUERY INSTANCE GROUP 2";
                                case 0x8B:
                                    return "QUERY EVENT SCHEME";
                                case 0X8C:
                                    return "QUERY INPUT VALUE";
                                case 0x8D:
                                    return "QUERY INPUT VALUE LATCH";
                                case 0x8E:
                                    return "QUERY FEATURE TYPE";
                                case 0x8F:
                                    return "QUERY NEXT FEATURE TYPE";
                                case 0x90:
                                    return "QUERY EVENT FILTER 0-7";
                                case 0x91:
                                    return "QUERY EVENT FILTER 8-15";
                                case 0x92:
                                    return "QUERY EVENT FILTER 16-23";
                                default:
                                    // Unlisted opcodes give "?", including gaps such as 0x04-0x09
                                    // and everything from 0x93 up.
                                    return "?";
                            }
                        }
                }
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get attribute string from data byte.
		/// R: Receive.
		/// P: Priority.
		/// W: Write.
		/// </summary>
		/// <returns>
		/// Returns attribute as string.
		/// </returns>
        public override string Attributes
        {
            // Builds a "|"-separated list from bits 0, 1 and 2 of the packet's Attributes byte,
            // always in the order R, P, W; all other bits are ignored. For example, 0x05 gives
            // "R|W", 0x06 gives "P|W", 0x07 gives "R|P|W", and 0x00 gives an empty string.
            get
            {
                string attrib = string.Empty;

                // Receive
                if ((monitorPacket.Attributes & 0x01) == 0x01)
                    attrib = "R";

                // Priority
                if ((monitorPacket.Attributes & 0x02) == 0x02)
                    attrib += (attrib.Length == 0) ? "P" : "|P";

                // Write
                if ((monitorPacket.Attributes & 0x04) == 0x04)
                    attrib += (attrib.Length == 0) ? "W" : "|W";

                return attrib;
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get instance address.
		/// </summary>
		/// <returns>
		/// Returns instance address as string.
		/// </returns>
        private string GetInstanceAddress()
        {
            // The top three bits of Data[1] pick the instance kind, and for the six masked
            // patterns bits 0-4 give a number from 0 to 31. The result starts with ", " so it can
            // follow the device part directly. For example, 0x83 gives ", iG3" and 0x05 gives ",
            // iN5".
            if ((monitorPacket.Data[1] & 0xE0) == 0x00)
            {
                return string.Format(", iN{0}", monitorPacket.Data[1] & 0x1F);
            }
            if ((monitorPacket.Data[1] & 0xE0) == 0x80)
            {
                return string.Format(", iG{0}", monitorPacket.Data[1] & 0x1F);
            }
            if ((monitorPacket.Data[1] & 0xE0) == 0xC0)
            {
                return string.Format(", iT{0}", monitorPacket.Data[1] & 0x1F);
            }
            if ((monitorPacket.Data[1] & 0xE0) == 0x20)
            {
                // The patterns 001, 101 and 011 add the "Ft" prefix but read bits 0-4 the same
                // way: 0x25 gives ", Ft iN5" and 0x65 gives ", Ft iT5".
                return string.Format(", Ft iN{0}", monitorPacket.Data[1] & 0x1F);
            }
            if ((monitorPacket.Data[1] & 0xE0) == 0xA0)
            {
                return string.Format(", Ft iG{0}", monitorPacket.Data[1] & 0x1F);
            }
            if ((monitorPacket.Data[1] & 0xE0) == 0x60)
            {
                return string.Format(", Ft iT{0}", monitorPacket.Data[1] & 0x1F);
            }
            // Only exact values from 0xFC to 0xFF are tested from here on. Their top bits are 111,
            // which none of the six masked patterns above match, so the earlier tests never hide
            // them.
            if (monitorPacket.Data[1] == 0xFD)
            {
                return ", Ft iBcast";
            }
            if (monitorPacket.Data[1] == 0xFF)
            {
                return ", iBcast";
            }
            if (monitorPacket.Data[1] == 0xFC)
            {
                return ", Ft Dev Lev";
            }
            // 0xFE marks a device-level command. Returning an empty string leaves only the device
            // part, for example "A5", and Command looks up Data[2] in the device table for the
            // same byte.
            if (monitorPacket.Data[1] == 0xFE)
            {
                // Device level command
                return string.Empty;
            }
            else
            {
                // Reached for 0x40-0x5F (top bits 010) and for 0xE0-0xFB.
                return ", ?";
            }
        }
    }
}
