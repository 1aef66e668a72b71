using System.Net;

namespace CommonFuns
{
    /// <summary>Where a visit or a sign-off comes from: address, host name and network card.</summary>
    public interface INetTracer
    {
        IPAddress IPAddress { get; }
        string HostName { get; }
        string HostMac { get; }
    }
}
