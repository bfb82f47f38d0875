/// <summary>
/// Holds one entry of a fight ranking as a plain mutable record: each public property reads and
/// writes its own private field directly, with no checks, conversion or change notification, so any
/// value a caller assigns, including a null string or zero count, is returned unchanged.
/// </summary>
public class FightRankData
{
    private ulong _pid;
    private string _name;
    private int _rank;
    private uint _length;
    private string _location;
    private int _robot;
    private string _headUrl;
    private uint _teamId;
    private uint _killNum;
    private uint _candyNum;
    private uint _flowerNum;
    private uint _killCandyNum;
    private int _mvp;
    private bool _isLike;
    public ulong pid
    {
        get { return this._pid; }
        set { this._pid = value; }
    }
    public string name
    {
        get { return this._name; }
        set { this._name = value; }
    }
    public int rank
    {
        get { return this._rank; }
        set { this._rank = value; }
    }
    /// <summary>
    /// The property spelled lenght is the only accessor for _length, so code that reads or writes
    /// that value must use this name.
    /// </summary>
    public uint lenght
    {
        get { return this._length; }
        set { this._length = value; }
    }
    public string location
    {
        get { return this._location; }
        set { this._location = value; }
    }
    /// <summary>
    /// robot and mvp are stored as int rather than bool, so any integer a caller sets is kept as
    /// is.
    /// </summary>
    public int robot
    {
        get { return this._robot; }
        set { this._robot = value; }
    }
    public string headUrl
    {
        get { return this._headUrl; }
        set { this._headUrl = value; }
    }
    public uint teamId
    {
        get { return this._teamId; }
        set { this._teamId = value; }
    }
    public uint killNum
    {
        get { return this._killNum; }
        set { this._killNum = value; }
    }
    public uint candyNum
    {
        get { return this._candyNum; }
        set { this._candyNum = value; }
    }
    public uint flowerNum
    {
        get { return this._flowerNum; }
        set { this._flowerNum = value; }
    }
    /// <summary>
    /// killCandyNum is stored on its own and is never computed from killNum or candyNum here.
    /// </summary>
    public uint killCandyNum
    {
        get { return this._killCandyNum; }
        set { this._killCandyNum = value; }
    }
    public int mvp
    {
        get { return this._mvp; }
        set { this._mvp = value; }
    }
    public bool isLike
    {
        get { return this._isLike; }
        set { this._isLike = value; }
    }
}
