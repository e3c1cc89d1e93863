namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcDALICommand8BitResponse class.
    /// </summary>
    public class TcDALICommand8BitResponse : TcDALICommandFormatter, IDALICommandFormatter
    {
        // ******************************************************************************
		/// <summary>
		/// The default constructor is local.
		/// </summary>
        private TcDALICommand8BitResponse()
        {
        }

        // ******************************************************************************
		/// <summary>
		/// Initializes a new instance using the given monitor packet.
		/// </summary>
        /// <param name="monitorPacket">
		/// Reference to monitor packet.
		/// </param>
        public TcDALICommand8BitResponse(TcDALIMonitorPacket monitorPacket) : base(monitorPacket)
        {
        }

        // ******************************************************************************
		/// <summary>
		/// Get frame type by type : DALI 8 Bit Response.
		/// </summary>
		/// <returns>
		/// Returns frame type as string.
		/// </returns>
        public override string FrameType
        {
            get
            {
                return "DALI 8 Bit Response";
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get message handle property for displaying message handle.
		/// </summary>
		/// <returns>
		/// Returns message handle as string.
		/// </returns>
        public override string MessageHandle
        {
            get
            {
                return string.Format("{0}", monitorPacket.MessageHandle);
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get response value as command string.
		/// </summary>
		/// <returns>
		/// Returns command string.
		/// </returns>
        public override string Command
        {
            get
            {
                // A response frame holds only one data byte, which is shown as the command text.
                return string.Format("{0} (0x{1:X2})", monitorPacket.Data[0], monitorPacket.Data[0]);
            }
        }

        // ******************************************************************************
		/// <summary>
		/// Get error id property.
		/// </summary>
		/// <returns>
		/// Returns error id as string.
		/// </returns>
        public override string ErrorId
        {
            get
            {
                // The error id is shown in decimal and as hex without padding, so 10 appears as
                // "10 (0xA)".
                return string.Format("{0} (0x{1:X})", monitorPacket.ErrorId, monitorPacket.ErrorId);
            }
        }
    }
}
