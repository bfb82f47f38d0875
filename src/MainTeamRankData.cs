/// <summary>
/// Plain data row for one team's ranking entry, with no ordering defined.
/// </summary>
public class MainTeamRankData
{
    public int rank;
    public int teamId;
    public uint count;
    public uint length;
    public string teamName;
}
