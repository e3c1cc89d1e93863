namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the IDALICommandFormatter interface: the texts that one decoded monitor packet shows.
    /// </summary>
    public interface IDALICommandFormatter
    {
        string FrameType { get; }

        string MessageHandle { get; }

        string Address { get; }

        string Command { get; }

        string Attributes { get; }

        string ErrorId { get; }
    }
}
