/// <summary>
/// Unity layer indices as constants; GameLayermask holds the matching single-bit masks.
/// </summary>
public static class GameLayerConst
{
    public const int Character = 8;
    public const int Terrain = 9;
    public const int Friend = 12;
    public const int Enemy = 13;
    public const int Light = 14;
}

/// <summary>
/// Each mask is 1 shifted left by its layer index, e.g. Character 8 gives 256; Default is bit 0.
/// </summary>
public enum GameLayermask
{
    Default = 1,
    Character = 256,
    Terrain = 512,
    Friend = 4096,
    Light = 16384,
    Enemy = 8192,
}
