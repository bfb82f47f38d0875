/*
 * Holds vote state filled in by the network handlers, plus the vote_information text map, which is
 * loaded from global parameters on first request and cached after that.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using Com.Net;

public class VoteModel:BaseModel<VoteModel>
{
    private Dictionary<string, string> voteContent;
    public Dictionary<string, string> GetVoteContent()
    {
        if (voteContent == null)
        {
            voteContent = TGlobalParam.GetDictionary("vote_information");
        }
        return voteContent;
    }

    public int playerChoice = 0;
    public bool isOpen = false;
    public List<PVoteResult> voteResult = new List<PVoteResult>();
    public bool voteFlag = false;
    public int state = 0;
    public int votePlayerNumber = 0;

    /// <summary>
    /// Start and continue times are read from global parameters once, when the model is created.
    /// </summary>
    public DateTime startTime = TGlobalParam.GetDatetime("vote_start");
    public DateTime continueTime = TGlobalParam.GetDatetime("vote_continue");

    public int ballonReward = 0;
    public int candyReward = 0;
    public int playerResult = 0;
}
