namespace DORVOZA.Common
{
    /// <summary>
    /// Platform, server and device ids that the chat requests and Login2S carry.
    /// </summary>
    public interface INetworkBase
    {
        string FNToken { get; }
        string Channel { get; }
        string Channelsy { get; }
        string Fngid { get; }
        string Fnpid { get; }
        string Fnpidraw { get; }
        string ServerId { get; }
        string Device { get; }
        string Did { get; }
        string Mac { get; }
        string Mno { get; }
        string Nm { get; }
        string Pkg { get; }
    }
}
