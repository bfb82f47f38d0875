// Stands in for the M2Mqtt client parts that src/uPLibrary lacks: the level mask and listener
// delegate of uPLibrary's Trace.
namespace uPLibrary.Networking.M2Mqtt.Utility
{
    /// <summary>
    /// A bit mask: Trace.WriteLine passes a line when its level shares a bit with Trace.TraceLevel.
    /// No level is named by the code in src, so none is declared.
    /// </summary>
    [System.Flags]
    public enum TraceLevel
    {
    }

    public delegate void WriteTrace(string format, params object[] args);
}
