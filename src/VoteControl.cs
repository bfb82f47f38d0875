/*
 * Handles the vote network commands 2510 to 2512 and mirrors their results into VoteModel and into
 * the login and vote views. A 2510 notice opens voting and requests the current state with 2511,
 * while casting a vote sends 2512 followed by a fresh 2511 request.
 */
using Com.Data;
using Com.Net;

public class VoteControl:BaseControl<VoteControl>
{
	protected override void NetListener()
	{
		base.NetListener();
        NetManager.Instance.AddCmd(2510, Rece2510_PlayerRequestVoteInfo);
        NetManager.Instance.AddCmd(2511, Rece2511_VoteInformation);
        NetManager.Instance.AddCmd(2512, Rece2512_PlayerVote);
	}

    public void Rece2510_PlayerRequestVoteInfo(INetData data)
    {
        VoteModel.Instance.isOpen = true;
        OutLog.Debug(this, "Cmd.C_2510 : VOTE OPEN");
        Instance.Send2511_VoteInformation();
        // The button refresh happens only when the login view is open, unlike the 2511 handler,
        // which updates it unconditionally.
        if (LoginView.Instance.isOpened) LoginView.Instance.UpdateVoteBtn();
    }

    public void Send2511_VoteInformation()
    {
        StampModule_25.Send_2511(new System.IO.MemoryStream());
    }

    public void Rece2511_VoteInformation(INetData data)
    {
        VoteInformationMsg_2511 msg = new VoteInformationMsg_2511(data);
        OutLog.Debug(this, msg);
        VoteModel.Instance.state = msg.sc_state;
        // Any nonzero state marks the vote open, but a zero state leaves isOpen as it was.
        if (VoteModel.Instance.state != 0)
        {
            VoteModel.Instance.isOpen = true;
        }
        VoteModel.Instance.voteResult = msg.sc_result;
        VoteModel.Instance.voteFlag = System.Convert.ToBoolean(msg.sc_vote_flag);
        // The total voter count is the sum of every option's result count; counts of 3 and 5 give
        // 8.
        VoteModel.Instance.votePlayerNumber = 0;
        for (int i = 0; i < VoteModel.Instance.voteResult.Count; i++)
        {
            VoteModel.Instance.votePlayerNumber += (int)VoteModel.Instance.voteResult[i].result;
        }

        LoginView.Instance.UpdateVoteBtn();
        // The mark appears only in state 1 and only while voteFlag is false; sc_vote_flag counts
        // as true when nonzero.
        if (VoteModel.Instance.state == 1)
        {
            LoginView.Instance.UpdateVoteMark(!VoteModel.Instance.voteFlag);
        }
        else
        {
            LoginView.Instance.UpdateVoteMark(false);
        }
    }

    public void Send2512_PlayerVote(byte playerChoice)
    {
        StampModule_25.Send_2512(new System.IO.MemoryStream(),playerChoice);
        StampModule_25.Send_2511(new System.IO.MemoryStream());
    }

    public void Rece2512_PlayerVote(INetData data)
    {
        PlayerVoteMsg_2512 msg = new PlayerVoteMsg_2512(data);
        OutLog.Debug(this,msg);
        VoteModel.Instance.playerResult = msg.sc_result;
        VoteModel.Instance.ballonReward = (int)msg.sc_ballon;
        VoteModel.Instance.candyReward = (int)msg.sc_candy;
        // A result of 1 shows the balloon reward if there is one, otherwise the candy reward, and
        // closes the vote view; any other result only shows a message.
        if (VoteModel.Instance.playerResult == 1)
        {
            if (VoteModel.Instance.ballonReward > 0)
            {
                NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240718, VoteModel.Instance.ballonReward), 2f);
            }
            else
            {
                NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240719, VoteModel.Instance.candyReward), 2f);
            }
            VoteView.Instance.CloseView(0);
        }
        else
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240720), 2f);
        }
    }
}
