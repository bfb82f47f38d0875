/// <summary>
/// Field-only record for one server line with no constructor, so unset numbers stay zero and
/// strings null until a caller fills them.
/// </summary>
public class ServerLineInfo
{
    public int index;
    public int serverType;
    public string serverId;
    public string name;
    public string ip;
    public int port;
    public int fightPort;
    
    public string bgpIp;
    public int bgpPort;
    public int bgpFightPort;

    
    public int state;
    public bool isGame;
    public string cfgName;
}
