/// <summary>
/// Holds one player's voice record as plain get/set properties over private fields; because it is a
/// struct, assigning it copies every field, so changes to a copy leave the original unchanged.
/// </summary>
public struct PlayerVoiceData 
{
    private ulong _pid;
    /// <summary>
    /// In a default instance, every string field starts as null.
    /// </summary>
    private string _name;
    private int _type;
    private string _vcode;
    private string _path;
    private string _content;
    /// <summary>
    /// Starts as false in a default instance.
    /// </summary>
    private bool _isBan;

    public ulong pid
    {
        get {return _pid;}
        set {_pid = value;}
    }
    public string name
    {
        get {return _name;}
        set {_name = value;}
    }
    public int type
    {
        get {return _type;}
        set {_type = value;}
    }
    public string vcode
    {
        get {return _vcode;}
        set {_vcode = value;}
    }
    public string path
    {
        get {return _path;}
        set {_path = value;}
    }
    public string content
    {
        get {return _content;}
        set {_content = value;}
    }
    public bool isBan
    {
        get {return _isBan;}
        set {_isBan = value;}
    }
}
