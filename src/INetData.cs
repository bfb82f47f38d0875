/*
 * A network message exposing a command number, a handled flag and its payload stream.
 */
using System.IO;

public interface INetData
{
    bool isHandled { get; set; }
    int cmd { get; }
    MemoryStream GetMemoryStream();
}
