namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcDALICommandFormatter class, the base of the frame type formatters. A text
    /// that a frame type does not carry is an empty string.
    /// </summary>
    public abstract class TcDALICommandFormatter
    {
        protected TcDALIMonitorPacket monitorPacket;

        // ******************************************************************************
        /// <summary>
        /// Initializes a new instance of the TcDALICommandFormatter class without a packet.
        /// </summary>
        protected TcDALICommandFormatter()
        {
        }

        // ******************************************************************************
        /// <summary>
        /// Initializes a new instance of the TcDALICommandFormatter class using the given monitor packet.
        /// </summary>
        /// <param name="monitorPacket">
        /// Reference to monitor packet.
        /// </param>
        protected TcDALICommandFormatter(TcDALIMonitorPacket monitorPacket)
        {
            this.monitorPacket = monitorPacket;
        }

        public virtual string FrameType { get { return string.Empty; } }

        public virtual string MessageHandle { get { return string.Empty; } }

        public virtual string Address { get { return string.Empty; } }

        public virtual string Command { get { return string.Empty; } }

        public virtual string Attributes { get { return string.Empty; } }

        public virtual string ErrorId { get { return string.Empty; } }
    }
}
