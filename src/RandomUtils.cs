/// <summary>Random picks from the engine's generator (UnityEngine.Random).</summary>
public static class RandomUtils
{
    /// <summary>0 to max - 1.</summary>
    public static int GetRandomInt(int max)
    {
        return UnityEngine.Random.Range(0, max);
    }

    /// <summary>min to max - 1.</summary>
    public static int GetRandomInt(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static bool GetRandomBool()
    {
        return UnityEngine.Random.Range(0, 2) == 1;
    }
}
