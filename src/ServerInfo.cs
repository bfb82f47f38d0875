/*
 * Groups a type number, name and config name, all assigned by the constructor into public fields.
 */
using UnityEngine;

public class ServerInfo
{
    public int serverType;
    public string serverName;
    public string cfgName;


    public ServerInfo(int serverType, string serverName, string cfgName)
    {
        this.serverType = serverType;
        this.serverName = serverName;
        this.cfgName = cfgName;
    }
}
