/*
 * Turns a two-byte DALI forward frame into text columns for a monitor view. The first data byte
 * gives the target or a special command, and the second gives a level, an argument or an opcode.
 * Address reads only the first byte. Command reads both bytes, and it also reads and writes the
 * static enableDeviceType, so an ENABLE DEVICE TYPE frame changes how the next frame with opcode
 * 224..254 is named. That carried value is shared by every instance, so Command has to be read
 * once per frame and in the order the frames occurred for the device-type names to line up.
 * Attributes turns three flag bits into a short tag string.
 */
using System;

namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Formats frames whose Data holds two bytes: Data[0] is the address byte and Data[1] is the
    /// value or opcode. Every getter indexes those two bytes directly with no length check, so the
    /// packet must carry at least two data bytes. The packet itself is reached through the
    /// inherited monitorPacket.
    /// </summary>
    public class TcDALICommandFormatter16Bit : TcDALICommandFormatter, IDALICommandFormatter
    {
        /// <summary>
        /// Device type named by the most recent 0xC1 (ENABLE DEVICE TYPE) frame, or -1 when none is
        /// pending. Because it is static, one value is shared by every instance, which is how
        /// context passes from one frame's formatter to the next frame's. Only Command sets it, and
        /// it can hold any byte value 0..255. Only 6 and 8 select names later; any other number
        /// behaves like -1 and yields '?' for opcodes 224..254.
        /// </summary>
        protected static int enableDeviceType = -1;

        /// <summary>
        /// Kept private so outside code can only build this formatter around a packet.
        /// </summary>
        private TcDALICommandFormatter16Bit():
            base() { }

        /// <summary>
        /// Hands the packet to the base class; the getters below read it through the inherited
        /// monitorPacket.
        /// </summary>
        public TcDALICommandFormatter16Bit(TcDALIMonitorPacket monitorPacket):
            base(monitorPacket) { }

        /// <summary>
        /// Fixed label; it does not depend on the packet contents.
        /// </summary>
        public override string FrameType { get { return ("DALI 16 Bit"); } }
        /// <summary>
        /// Shows the packet's MessageHandle in its default string form through composite
        /// formatting; the data bytes play no part here.
        /// </summary>
        public override string MessageHandle { get { return (String.Format("{0}", monitorPacket.MessageHandle)); } }

        /// <summary>
        /// Names the target from Data[0] alone, testing bit patterns in a set order. The
        /// short-address test needs bit 7 clear. The group test needs the top three bits to be 100.
        /// Only bytes that fail both tests reach the broadcast and special-command checks.
        /// </summary>
        public override string Address 
        {
            get
            {
                // Bit 7 clear means a short address: bits 6..1 hold the address, and bit 0 is the
                // selector bit that Command tests. Example: 0x05 masks to 0x04, and one right
                // shift gives 2, so the text is A2; 0x7F gives A63, the upper end.
                if ((monitorPacket.Data[0] & 0x80) == 0x00)
                {
                    return(String.Format("A{0}", (monitorPacket.Data[0] & 0x7e) >> 1));
                }
                // Top three bits 100 (0x80..0x9F) mean a group address held in bits 4..1. Example:
                // 0x87 masks to 0x06, and the shift gives 3, so the text is G3; the range is
                // G0..G15.
                if ((monitorPacket.Data[0] & 0xe0) == 0x80)
                {
                    return (String.Format("G{0}", (monitorPacket.Data[0] & 0x1e) >> 1));
                }
                // The 0xfe mask drops the selector bit, so both 0xFC and 0xFD show as BcastU.
                if ((monitorPacket.Data[0] & 0xfe) == 0xfc)
                {
                    return ("BcastU");
                }
                // Both 0xFE and 0xFF land here for the same reason and show as Bcast.
                if ((monitorPacket.Data[0] & 0xfe) == 0xfe)
                {
                    return ("Bcast");
                }
                // These special command bytes carry no address of their own, so they are labelled
                // Bcast too. The list matches the odd values that Command decodes from Data[0];
                // when adding a special command, keep the two switches in step.
                switch (monitorPacket.Data[0])
                {
                    case (byte)0xA1:
                        return ("Bcast");
                    case (byte)0xA3:
                        return ("Bcast");
                    case (byte)0xA5:
                        return ("Bcast");
                    case (byte)0xA7:
                        return ("Bcast");
                    case (byte)0xA9:
                        return ("Bcast");
                    case (byte)0xAB:
                        return ("Bcast");
                    case (byte)0xAD:
                        return ("Bcast");
                    case (byte)0xB1:
                        return ("Bcast");
                    case (byte)0xB3:
                        return ("Bcast");
                    case (byte)0xB5:
                        return ("Bcast");
                    case (byte)0xB7:
                        return ("Bcast");
                    case (byte)0xB9:
                        return ("Bcast");
                    case (byte)0xBB:
                        return ("Bcast");
                    case (byte)0xC1:
                        return ("Bcast");
                    case (byte)0xC3:
                        return ("Bcast");
                    case (byte)0xC5:
                        return ("Bcast");
                    case (byte)0xC7:
                        return ("Bcast");
                    case (byte)0xC9:
                        return ("Bcast");
                }
                // Any unlisted byte from 0xA0 to 0xFB, such as 0xA2, 0xAF or 0xCB, has no address
                // meaning here.
                return ("?");
            }
        }

        /// <summary>
        /// Builds the command text from both bytes in three stages. An even Data[0] is a direct
        /// level. A listed odd Data[0] is a special command. Any other odd Data[0] hands Data[1] to
        /// the opcode table. The 0xC1 path stores a device type, and the 224..254 cases read it
        /// before resetting it.
        /// </summary>
        public override string Command
        {
            get
            {
                // Selector bit 0 clear means Data[1] is an arc power level, whatever the address
                // form, so this check comes first; otherwise an even byte would reach the opcode
                // table below and Data[1] would be read as an opcode. Example: 0x04, 0xFE decodes
                // as DAPC 254 followed by the helper's percentage, and Address gives A2.
                if ((monitorPacket.Data[0] & 0x01) == 0x00)
                {
                    // Clearing here means a device type enabled before this frame cannot affect
                    // any later 224..254 opcode.
                    enableDeviceType = -1;
                    // Data[1] appears raw and then as the helper's percentage in parentheses.
                    // Address for the same frame still decodes Data[0], so 0xFE gives Bcast and
                    // 0xFC gives BcastU next to DAPC.
                    return (String.Format("DAPC {0} ({1})", monitorPacket.Data[1], TcDALIHelper.ToLightLevelPercent(monitorPacket.Data[1])));
                }
                // Odd Data[0] values from 0xA1 to 0xC9 are commands in their own right, with
                // Data[1] as their argument rather than an opcode. Every case except 0xC1 clears
                // the pending device type.
                switch (monitorPacket.Data[0])
                {
                    case (byte)0xA1:
                        enableDeviceType = -1;
                        return ("TERMINATE");
                    case (byte)0xA3:
                        enableDeviceType = -1;
                        // Data register values are shown in decimal and again as two hex digits;
                        // for Data[1] = 0x3C the text is DTR0 = 60 (0x3C).
                        return (String.Format("DTR0 = {0} (0x{1:X2})", monitorPacket.Data[1], monitorPacket.Data[1]));
                    case (byte)0xA5:
                        enableDeviceType = -1;
                        // Data[1] is printed as a plain decimal number; no bits are split out of
                        // it.
                        return (String.Format("INITIALISE {0}", monitorPacket.Data[1]));
                    case (byte)0xA7:
                        enableDeviceType = -1;
                        // Commands such as RANDOMISE take no argument here, so Data[1] is not
                        // shown even if it is nonzero.
                        return ("RANDOMISE");
                    case (byte)0xA9:
                        enableDeviceType = -1;
                        return ("COMPARE");
                    case (byte)0xAB:
                        enableDeviceType = -1;
                        return ("WITHDRAW");
                    case (byte)0xAD:
                        enableDeviceType = -1;
                        return ("PING");
                    case (byte)0xB1:
                        enableDeviceType = -1;
                        // Each SEARCHADDR frame carries one byte, printed in decimal and hex. The
                        // formatter does not join the three frames; each is named on its own.
                        return (String.Format("SEARCHADDRH {0} (0x{1:X2})", monitorPacket.Data[1], monitorPacket.Data[1]));
                    case (byte)0xB3:
                        enableDeviceType = -1;
                        return (String.Format("SEARCHADDRM {0} (0x{1:X2})", monitorPacket.Data[1], monitorPacket.Data[1]));
                    case (byte)0xB5:
                        enableDeviceType = -1;
                        return (String.Format("SEARCHADDRL {0} (0x{1:X2})", monitorPacket.Data[1], monitorPacket.Data[1]));
                    case (byte)0xB7:
                        enableDeviceType = -1;
                        // Data[1] is printed raw in decimal, not decoded the way Address decodes a
                        // short address from Data[0].
                        return (String.Format("PROGRAM SHORT ADDRESS {0}", monitorPacket.Data[1]));
                    case (byte)0xB9:
                        enableDeviceType = -1;
                        return (String.Format("VERIFY SHORT ADDRESS {0}", monitorPacket.Data[1]));
                    case (byte)0xBB:
                        enableDeviceType = -1;
                        // Data[1] is ignored entirely for this command.
                        return ("QUERY SHORT ADDRESS");
                    case (byte)0xC1:
                        // The only place that stores a real device type: the byte is kept, widened
                        // to int, for the next frame whose opcode is 224..254. Example: C1 08
                        // followed by 0x05, 0xE0 names that second frame SET TEMPORARY
                        // x-COORDINATE; with C1 06 first, the same frame would read REFERENCE
                        // SYSTEM POWER.
                        enableDeviceType = monitorPacket.Data[1];
                        return (String.Format("ENABLE DEVICE TYPE {0}", monitorPacket.Data[1]));
                    case (byte)0xC3:
                        enableDeviceType = -1;
                        // DTR1 and DTR2 use the same decimal plus two-digit hex form as DTR0; 0x05
                        // prints as 5 (0x05).
                        return (String.Format("DTR1 = {0} (0x{1:X2})", monitorPacket.Data[1], monitorPacket.Data[1]));
                    case (byte)0xC5:
                        enableDeviceType = -1;
                        return (String.Format("DTR2 = {0} (0x{1:X2})", monitorPacket.Data[1], monitorPacket.Data[1]));
                    case (byte)0xC7:
                        enableDeviceType = -1;
                        // Both memory writes print the value from Data[1]. The DTR1, DTR0 in the
                        // text is part of the label, not values taken from earlier frames.
                        return (String.Format("WRITE MEMORY LOCATION (DTR1, DTR0) {0} (0x{1:X2})", monitorPacket.Data[1], monitorPacket.Data[1]));
                    case (byte)0xC9:
                        enableDeviceType = -1;
                        return (String.Format("WRITE MEMORY LOCATION - NO REPLY (DTR1, DTR0) {0} (0x{1:X2})", monitorPacket.Data[1], monitorPacket.Data[1]));
                }
                // Standard opcodes 0..223 and 255 drop any pending device type. Opcodes 224..254
                // keep it so the switch below can choose the 6 or 8 meaning, and each of those
                // cases clears it itself.
                if ((monitorPacket.Data[1] <= 223) || (monitorPacket.Data[1] == 255))
                {
                    enableDeviceType = -1;
                }
                // Opcode table for Data[1]. Values with no case, such as 11..15, 38..41, 49..63,
                // 130..143, 169, 171..175 and 198..223, fall through to the final '?' after the
                // pending type has already been cleared above.
                switch (monitorPacket.Data[1])
                {
                    case (byte)0:
                        return ("OFF");
                    case (byte)1:
                        return ("UP");
                    case (byte)2:
                        return ("DOWN");
                    case (byte)3:
                        return ("STEP UP");
                    case (byte)4:
                        return ("STEP DOWN");
                    case (byte)5:
                        return ("RECALL MAX LEVEL");
                    case (byte)6:
                        return ("RECALL MIN LEVEL");
                    case (byte)7:
                        return ("STEP DOWN AND OFF");
                    case (byte)8:
                        return ("ON AND STEP UP");
                    case (byte)9:
                        return ("ENABLE DPAC SEQUENCE");
                    case (byte)10:
                        return ("GO TO LAST ACTIVE LEVEL");
                    case (byte)16:
                        // Opcodes 16..31 are GO TO SCENE, with the scene number equal to the
                        // opcode minus 16; for example, 21 gives scene 5. Each name is written out
                        // in full rather than computed.
                        return ("GO TO SCENE 0");
                    case (byte)17:
                        return ("GO TO SCENE 1");
                    case (byte)18:
                        return ("GO TO SCENE 2");
                    case (byte)19:
                        return ("GO TO SCENE 3");
                    case (byte)20:
                        return ("GO TO SCENE 4");
                    case (byte)21:
                        return ("GO TO SCENE 5");
                    case (byte)22:
                        return ("GO TO SCENE 6");
                    case (byte)23:
                        return ("GO TO SCENE 7");
                    case (byte)24:
                        return ("GO TO SCENE 8");
                    case (byte)25:
                        return ("GO TO SCENE 9");
                    case (byte)26:
                        return ("GO TO SCENE 10");
                    case (byte)27:
                        return ("GO TO SCENE 11");
                    case (byte)28:
                        return ("GO TO SCENE 12");
                    case (byte)29:
                        return ("GO TO SCENE 13");
                    case (byte)30:
                        return ("GO TO SCENE 14");
                    case (byte)31:
                        return ("GO TO SCENE 15");
                    case (byte)32:
                        return ("RESET");
                    case (byte)33:
                        return ("STORE ACTUAL LEVEL IN DTR0");
                    case (byte)34:
                        return ("SAVE PERSISTENT VARIABLES");
                    case (byte)35:
                        // Names ending in (DTR0) are labels only; the formatter does not look up a
                        // DTR0 value sent in an earlier frame.
                        return ("SET OPERATING MODE (DTR0)");
                    case (byte)36:
                        return ("RESET MEMORY BANK (DTR0)");
                    case (byte)37:
                        return ("IDENTIFY DEVICE");
                    case (byte)42:
                        return ("SET MAX LEVEL (DTR0)");
                    case (byte)43:
                        return ("SET MIN LEVEL (DTR0)");
                    case (byte)44:
                        return ("SET SYSTEM FAILURE LEVEL (DTR0)");
                    case (byte)45:
                        return ("SET POWER ON LEVEL (DTR0)");
                    case (byte)46:
                        return ("SET FADE TIME (DTR0)");
                    case (byte)47:
                        return ("SET FADE RATE (DTR0)");
                    case (byte)48:
                        return ("SET EXTENDED FADE TIME (DTR0)");
                    case (byte)64:
                        // SET SCENE runs 64..79, with scene = opcode - 64, so 70 gives scene 6.
                        // REMOVE FROM SCENE follows at 80..95, with scene = opcode - 80.
                        return ("SET SCENE 0 (DTR0)");
                    case (byte)65:
                        return ("SET SCENE 1 (DTR0)");
                    case (byte)66:
                        return ("SET SCENE 2 (DTR0)");
                    case (byte)67:
                        return ("SET SCENE 3 (DTR0)");
                    case (byte)68:
                        return ("SET SCENE 4 (DTR0)");
                    case (byte)69:
                        return ("SET SCENE 5 (DTR0)");
                    case (byte)70:
                        return ("SET SCENE 6 (DTR0)");
                    case (byte)71:
                        return ("SET SCENE 7 (DTR0)");
                    case (byte)72:
                        return ("SET SCENE 8 (DTR0)");
                    case (byte)73:
                        return ("SET SCENE 9 (DTR0)");
                    case (byte)74:
                        return ("SET SCENE 10 (DTR0)");
                    case (byte)75:
                        return ("SET SCENE 11 (DTR0)");
                    case (byte)76:
                        return ("SET SCENE 12 (DTR0)");
                    case (byte)77:
                        return ("SET SCENE 13 (DTR0)");
                    case (byte)78:
                        return ("SET SCENE 14 (DTR0)");
                    case (byte)79:
                        return ("SET SCENE 15 (DTR0)");
                    case (byte)80:
                        return ("REMOVE FROM SCENE 0");
                    case (byte)81:
                        return ("REMOVE FROM SCENE 1");
                    case (byte)82:
                        return ("REMOVE FROM SCENE 2");
                    case (byte)83:
                        return ("REMOVE FROM SCENE 3");
                    case (byte)84:
                        return ("REMOVE FROM SCENE 4");
                    case (byte)85:
                        return ("REMOVE FROM SCENE 5");
                    case (byte)86:
                        return ("REMOVE FROM SCENE 6");
                    case (byte)87:
                        return ("REMOVE FROM SCENE 7");
                    case (byte)88:
                        return ("REMOVE FROM SCENE 8");
                    case (byte)89:
                        return ("REMOVE FROM SCENE 9");
                    case (byte)90:
                        return ("REMOVE FROM SCENE 10");
                    case (byte)91:
                        return ("REMOVE FROM SCENE 11");
                    case (byte)92:
                        return ("REMOVE FROM SCENE 12");
                    case (byte)93:
                        return ("REMOVE FROM SCENE 13");
                    case (byte)94:
                        return ("REMOVE FROM SCENE 14");
                    case (byte)95:
                        return ("REMOVE FROM SCENE 15");
                    case (byte)96:
                        // Groups use the same layout. ADD TO GROUP runs 96..111 with group =
                        // opcode - 96, and REMOVE FROM GROUP runs 112..127 with group = opcode -
                        // 112; for 118 that is REMOVE FROM GROUP 6.
                        return ("ADD TO GROUP 0");
                    case (byte)97:
                        return ("ADD TO GROUP 1");
                    case (byte)98:
                        return ("ADD TO GROUP 2");
                    case (byte)99:
                        return ("ADD TO GROUP 3");
                    case (byte)100:
                        return ("ADD TO GROUP 4");
                    case (byte)101:
                        return ("ADD TO GROUP 5");
                    case (byte)102:
                        return ("ADD TO GROUP 6");
                    case (byte)103:
                        return ("ADD TO GROUP 7");
                    case (byte)104:
                        return ("ADD TO GROUP 8");
                    case (byte)105:
                        return ("ADD TO GROUP 9");
                    case (byte)106:
                        return ("ADD TO GROUP 10");
                    case (byte)107:
                        return ("ADD TO GROUP 11");
                    case (byte)108:
                        return ("ADD TO GROUP 12");
                    case (byte)109:
                        return ("ADD TO GROUP 13");
                    case (byte)110:
                        return ("ADD TO GROUP 14");
                    case (byte)111:
                        return ("ADD TO GROUP 15");
                    case (byte)112:
                        return ("REMOVE FROM GROUP 0");
                    case (byte)113:
                        return ("REMOVE FROM GROUP 1");
                    case (byte)114:
                        return ("REMOVE FROM GROUP 2");
                    case (byte)115:
                        return ("REMOVE FROM GROUP 3");
                    case (byte)116:
                        return ("REMOVE FROM GROUP 4");
                    case (byte)117:
                        return ("REMOVE FROM GROUP 5");
                    case (byte)118:
                        return ("REMOVE FROM GROUP 6");
                    case (byte)119:
                        return ("REMOVE FROM GROUP 7");
                    case (byte)120:
                        return ("REMOVE FROM GROUP 8");
                    case (byte)121:
                        return ("REMOVE FROM GROUP 9");
                    case (byte)122:
                        return ("REMOVE FROM GROUP 10");
                    case (byte)123:
                        return ("REMOVE FROM GROUP 11");
                    case (byte)124:
                        return ("REMOVE FROM GROUP 12");
                    case (byte)125:
                        return ("REMOVE FROM GROUP 13");
                    case (byte)126:
                        return ("REMOVE FROM GROUP 14");
                    case (byte)127:
                        return ("REMOVE FROM GROUP 15");
                    case (byte)128:
                        // 128 and 129 close the configuration range; 130..143 have no entries.
                        return ("SET SHORT ADDRESS (DTR0)");
                    case (byte)129:
                        return ("ENABLE WRITE MEMORY");

                    // Query opcodes start at 144. This getter only names the query and keeps no
                    // record that a reply is expected.
                    case (byte)144:
                        return ("QUERY STATUS");
                    case (byte)145:
                        return ("QUERY CONTROL GEAR PRESENT");
                    case (byte)146:
                        return ("QUERY LAMP FAILURE");
                    case (byte)147:
                        return ("QUERY LAMP POWER ON");
                    case (byte)148:
                        return ("QUERY LIMIT ERROR");
                    case (byte)149:
                        return ("QUERY RESET STATE");
                    case (byte)150:
                        return ("QUERY MISSING SHORT ADDRESS");
                    case (byte)151:
                        return ("QUERY VERSION NUMBER");
                    case (byte)152:
                        return ("QUERY CONTENT DTR0");
                    case (byte)153:
                        return ("QUERY DEVICE TYPE");
                    case (byte)154:
                        return ("QUERY PHYSICAL MINIMUM");
                    case (byte)155:
                        return ("QUERY POWER FAILURE");
                    case (byte)156:
                        return ("QUERY CONTENT DTR1");
                    case (byte)157:
                        return ("QUERY CONTENT DTR2");
                    case (byte)158:
                        return ("QUERY OPERATING MODE");
                    case (byte)159:
                        return ("QUERY LIGHT SOURCE TYPE");
                    case (byte)160:
                        return ("QUERY ACTUAL LEVEL");
                    case (byte)161:
                        return ("QUERY MAX LEVEL");
                    case (byte)162:
                        return ("QUERY MIN LEVEL");
                    case (byte)163:
                        return ("QUERY POWER ON LEVEL");
                    case (byte)164:
                        return ("QUERY SYSTEM FAILURE LEVEL");
                    case (byte)165:
                        return ("QUERY FADE TIME/FADE RATE");
                    case (byte)166:
                        return ("QUERY MANUFACTURER SPECIFIC MODE");
                    case (byte)167:
                        return ("QUERY NEXT DEVICE TYPE");
                    case (byte)168:
                        return ("QUERY EXTENDED FADE TIME");
                    case (byte)170:
                        return ("QUERY CONTROL GEAR FAILURE");
                    case (byte)176:
                        // QUERY SCENE LEVEL runs 176..191 with scene = opcode - 176; for example,
                        // 180 is scene 4.
                        return ("QUERY SCENE LEVEL 0");
                    case (byte)177:
                        return ("QUERY SCENE LEVEL 1");
                    case (byte)178:
                        return ("QUERY SCENE LEVEL 2");
                    case (byte)179:
                        return ("QUERY SCENE LEVEL 3");
                    case (byte)180:
                        return ("QUERY SCENE LEVEL 4");
                    case (byte)181:
                        return ("QUERY SCENE LEVEL 5");
                    case (byte)182:
                        return ("QUERY SCENE LEVEL 6");
                    case (byte)183:
                        return ("QUERY SCENE LEVEL 7");
                    case (byte)184:
                        return ("QUERY SCENE LEVEL 8");
                    case (byte)185:
                        return ("QUERY SCENE LEVEL 9");
                    case (byte)186:
                        return ("QUERY SCENE LEVEL 10");
                    case (byte)187:
                        return ("QUERY SCENE LEVEL 11");
                    case (byte)188:
                        return ("QUERY SCENE LEVEL 12");
                    case (byte)189:
                        return ("QUERY SCENE LEVEL 13");
                    case (byte)190:
                        return ("QUERY SCENE LEVEL 14");
                    case (byte)191:
                        return ("QUERY SCENE LEVEL 15");
                    case (byte)192:
                        // 192 and 193 each name half of the sixteen groups; 194..196 name the
                        // high, middle and low random address bytes.
                        return ("QUERY GROUPS 0-7");
                    case (byte)193:
                        return ("QUERY GROUPS 8-15");
                    case (byte)194:
                        return ("QUERY RANDOM ADDRESS (H)");
                    case (byte)195:
                        return ("QUERY RANDOM ADDRESS (M)");
                    case (byte)196:
                        return ("QUERY RANDOM ADDRESS (L)");
                    case (byte)197:
                        return ("READ MEMORY LOCATION (DTR1, DTR0)");

                    // These cases depend on the device type stored by a preceding 0xC1 frame. Each
                    // of them resets enableDeviceType on every branch, so one enable serves at
                    // most one of them. Types 6 and 8 have their own names; any other stored
                    // value, or none, gives '?'.
                    case (byte)224:         // REFERENCE SYSTEM POWER OR SET TEMPORARY x-COORDINATE          
                        // Example: with C1 08 pending, an E0 opcode gives SET TEMPORARY
                        // x-COORDINATE and the field returns to -1, so a second E0 frame straight
                        // after prints '?'.
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("REFERENCE SYSTEM POWER");
                            case 8:
                                enableDeviceType = -1;
                                return ("SET TEMPORARY x-COORDINATE");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)225:         // ? OR SET TEMPORARY y-COORDINATE
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                // Type 6 has no name for 225, so it prints '?' but still consumes
                                // the pending type, just as the default branch does.
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("SET TEMPORARY y-COORDINATE");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)226:         // ? OR ACTIVATE
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("ACTIVATE");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)227:     // SELECT DIMMING CURVE (DTR0) OR x-COORDINATE STEP UP
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                // Types 6 and 8 give unrelated commands for the same opcode byte:
                                // 227 is a dimming curve setting for one and a coordinate step for
                                // the other.
                                return ("SELECT DIMMING CURVE (DTR0)");
                            case 8:
                                enableDeviceType = -1;
                                return ("x-COORDINATE STEP UP");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)228:         // SET FAST FADE TIME (DTR0) OR x-COORDINATE STEP DOWN
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("SET FAST FADE TIME (DTR0)");
                            case 8:
                                enableDeviceType = -1;
                                return ("x-COORDINATE STEP DOWN");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)229:         // ? OR y-COORDINATE STEP UP
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("y-COORDINATE STEP UP");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)230:         // ? OR y-COORDINATE STEP DOWN
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("y-COORDINATE STEP DOWN");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)231:     // ? OR SET TEMPORARY COLOUR TEMPERATURE Tc (DTR0, DTR1)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("SET TEMPORARY COLOUR TEMPERATURE Tc (DTR0, DTR1)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)232:     // ? OR COLOUR TEMPERATURE Tc STEP COOLER
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("COLOUR TEMPERATURE Tc STEP COOLER");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)233:         // ? OR COLOUR TEMPERATURE Tc STEP WARMER
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("COLOUR TEMPERATURE Tc STEP WARMER");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)234:     // ? OR SET TEMPORARY PRIMARY N DIMLEVEL (DTR0, DTR1)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("SET TEMPORARY PRIMARY N DIMLEVEL (DTR0, DTR1)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)235:     // ? OR SET TEMPORARY RGB DIMLEVEL (DTR0, DTR1, DTR2)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("SET TEMPORARY RGB DIMLEVEL (DTR0, DTR1, DTR2)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)236:     // ? OR SET TEMPORARY WAF DIMLEVEL (DTR0, DTR1, DTR2)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("SET TEMPORARY WAF DIMLEVEL (DTR0, DTR1, DTR2)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)237:     // QUERY CONTROL GEAR TYPE OR SET TEMPORARY RGBWAF CONTROL (DTR0)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                // 237 and 238 are queries for type 6 but settings for type 8, so
                                // the stored device type also decides whether the frame reads as a
                                // query.
                                return ("QUERY CONTROL GEAR TYPE");
                            case 8:
                                enableDeviceType = -1;
                                return ("SET TEMPORARY RGBWAF CONTROL (DTR0)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)238:         // QUERY DIMMING CURVE OR COPY REPORT TO TEMPORARY
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY DIMMING CURVE");
                            case 8:
                                enableDeviceType = -1;
                                return ("COPY REPORT TO TEMPORARY");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)240:     // QUERY FEATURES OR STORE TY PRIMARY N (DTR0, DTR1, DTR2)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY FEATURES");
                            case 8:
                                enableDeviceType = -1;
                                return ("STORE TY PRIMARY N (DTR0, DTR1, DTR2)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)241:     // QUERY FAILURE STATUS OR STORE xy-COORDINATE PRIMARY N (DTR2)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY FAILURE STATUS");
                            case 8:
                                enableDeviceType = -1;
                                return ("STORE xy-COORDINATE PRIMARY N (DTR2)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)242:         // ? OR STORE COLOUR TEMPERATURE Tc LIMIT (DTR0, DTR1, DTR2)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("STORE COLOUR TEMPERATURE Tc LIMIT (DTR0, DTR1, DTR2)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)243:         // ? OR STORE GEAR FEATURES/STATUS (DTR0)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("STORE GEAR FEATURES/STATUS (DTR0)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)244:         // QUERY LOAD DECREASE OR ?
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                // 244 is named only for type 6; with type 8 pending it falls to
                                // '?' like any unrecognised type.
                                return ("QUERY LOAD DECREASE");
                            case 8:
                                enableDeviceType = -1;
                                return ("?");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)245:     // QUERY LOAD INCREASE OR ASSIGN COLOUR TO LINKED CHANNEL (DTR0)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY LOAD INCREASE");
                            case 8:
                                enableDeviceType = -1;
                                return ("ASSIGN COLOUR TO LINKED CHANNEL (DTR0)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)246:     // ? OR START AUTO CALIBRATION
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("START AUTO CALIBRATION");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)247:     // QUERY THERMAL SHUTDOWN OR QUERY GEAR FEATURES/STATUS
                        // From 247 to 250 both types have names, so only an unknown or missing
                        // type gives '?'.
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY THERMAL SHUTDOWN");
                            case 8:
                                enableDeviceType = -1;
                                return ("QUERY GEAR FEATURES/STATUS");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)248:     // QUERY THERMAL OVERLOAD OR QUERY COLOUR STATUS
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY THERMAL OVERLOAD");
                            case 8:
                                enableDeviceType = -1;
                                return ("QUERY COLOUR STATUS");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)249:     // QUERY REFERENCE RUNNING OR QUERY COLOUR TYPE FEATURES
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY REFERENCE RUNNING");
                            case 8:
                                enableDeviceType = -1;
                                return ("QUERY COLOUR TYPE FEATURES");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)250:     // QUERY REFERENCE MEASUREMENT FAILED OR QUERY COLOUR VALUE (DTR0)
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY REFERENCE MEASUREMENT FAILED");
                            case 8:
                                enableDeviceType = -1;
                                return ("QUERY COLOUR VALUE (DTR0)");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)251:     // ? OR QUERY RGBWAF CONTROL
                        // 251 and 252 are named only for type 8.
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("QUERY RGBWAF CONTROL");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)252:     // ? OR QUERY ASSIGNED COLOUR
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("?");
                            case 8:
                                enableDeviceType = -1;
                                return ("QUERY ASSIGNED COLOUR");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)253:     // QUERY FAST FADE TIME OR ?
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                // 253 and 254 are named only for type 6; both the type-8 branch
                                // and the default print '?'.
                                return ("QUERY FAST FADE TIME");
                            case 8:
                                enableDeviceType = -1;
                                return ("?");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    case (byte)254:     // QUERY MIN FAST FADE TIME OR ?
                        switch (enableDeviceType)
                        {
                            case 6:
                                enableDeviceType = -1;
                                return ("QUERY MIN FAST FADE TIME");
                            case 8:
                                enableDeviceType = -1;
                                return ("?");
                            default:
                                enableDeviceType = -1;
                                return ("?");
                        }
                    // 255 needs no device type and had its pending value cleared before the
                    // switch, so it returns its name directly.
                    case (byte)255:         // QUERY EXTENDED VERSION NUMBER
                        return ("QUERY EXTENDED VERSION NUMBER");
                }
                // Fallback for any Data[1] value without a case. By this point, opcodes up to 223
                // have already cleared the pending device type.
                return ("?");
            }
        }

        /// <summary>
        /// Packs three flag bits of monitorPacket.Attributes into letters joined by '|', in the
        /// fixed order R, P, W; all other bits are ignored.
        /// </summary>
        public override string Attributes
        {
            get
            {
                // Starts empty, so a packet with none of the three bits set yields an empty string
                // rather than '?'.
                String attr = String.Empty;

                if((monitorPacket.Attributes & 1) == 1)
                    attr += "R";
                if((monitorPacket.Attributes & 2) == 2)
                    attr += attr.Length == 0 ? "P" : "|P";
                if((monitorPacket.Attributes & 4) == 4)
                    attr += attr.Length == 0 ? "W" : "|W";

                return (attr);
            }
        }
    }
}
