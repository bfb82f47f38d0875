/*
 * Lets the player place a guess with a stake chosen from four fixed amounts. Init builds a
 * drop-down of bet buttons from the TGuessFunds table; picking one stores its id in betId and
 * recomputes the bonus label. Each opening refreshes odds, support, remaining balloons and bonus
 * from GuessModel and ChestModel. The bet button sends request 2603 with the fight mode, the
 * player's id and betId, then closes the view.
 */
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

public class GuessView : BaseView<GuessView>
{
    public override string prefabName
    {
        get
        {
            return "GuessView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return true;
        }
    }

    public override bool isNeedShowBg
    {
        get
        {
            return false;
        }
    }

    public override bool isMutexUI
    {
        get
        {
            return true;
        }
    }

    public override bool isCloseMainUI
    {
        get
        {
            return false;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }
    Button btnGuess;
    UILabel lbTitle;
    UILabel lbObbs;
    UILabel lbSupport;
    UILabel lbRemainBallon;
    UILabel lbBonus;
    UILabel lbTodayLeft;

    UIPanel betListPanel;
    Button btnBetList;
    UILabel lbCurrBet;
    UISprite imgBetBg;
    /// <summary>
    /// Id of the chosen TGuessFunds row, starting at 1. It is kept across openings, so the last
    /// stake picked stays selected.
    /// </summary>
    byte betId=001;

    protected override void Init()
    {
        lbTitle = FindComponent<UILabel>("lblTitle");
        lbTitle.text = TLanguage.GetContent(240580);
        lbObbs = FindComponent<UILabel>("lblOdds");
        lbSupport = FindComponent<UILabel>("lblSupporters");
        lbBonus = FindComponent<UILabel>("lblBonus");
        lbRemainBallon = FindComponent<UILabel>("lblBallon");
        lbTodayLeft = FindComponent<UILabel>("lblTodayLeft");
        btnGuess = FindComponent<Button>("BtnBet");
        btnGuess.onClick = ClickGuess;
        Button btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = go =>
        {
            CloseView();
        };
        btnClose = FindComponent<Button>("BtnCancel");
        btnClose.onClick = go =>
        {
            CloseView();
        };
        lbCurrBet = FindComponent<UILabel>("lblDefalutBet");
        lbCurrBet.text = TData<TGuessFunds>.GetData(betId).number.ToString();
        betListPanel = FindComponent<UIPanel>("BetList");
        betListPanel.gameObject.SetActive(false);
        btnBetList = FindComponent<Button>("btnDefaultBet");
        btnBetList.onClick = go =>
        {
            // The stake button toggles the drop-down open or shut.
            betListPanel.gameObject.SetActive(!betListPanel.gameObject.activeInHierarchy);
        };
        imgBetBg = FindComponent<UISprite>("imgBetBg");
        InitBetListPanel();
    }

    void InitBetListPanel()
    {
        Button btnClod = FindComponent<Button>("btnBetClone");
        btnClod.SetActive(false);
        // Creates four bet buttons for table ids 1 to 4 from the hidden template, each placed 40
        // units below the one before. For example, the third button (i 2) sits 80 below the
        // template.
        for (int i = 0; i < 4; i++)
        {
            // A copy is made on each pass because C# shares one loop variable i across all passes.
            // Without it, every click lambda would read i after the loop had finished.
            int index=i+1;
            GameObject go = UnityEngine.Object.Instantiate(btnClod.gameObject);
            go.SetActive(true);
            go.transform.parent = btnClod.transform.parent;
            go.transform.localPosition=new UnityEngine.Vector3(btnClod.transform.localPosition.x, -40*i + btnClod.transform.localPosition.y, 0);
            go.transform.localScale = UnityEngine.Vector3.one;
            UILabel betText = go.transform.FindChild("lblBet").GetComponent<UILabel>();
            betText.text = TData<TGuessFunds>.GetData(index).number.ToString();
            go.GetComponent<Button>().onClick = go1 =>
            {
                betId = (byte)index;
                lbCurrBet.text = TData<TGuessFunds>.GetData(betId).number.ToString();
                // Bonus is the stake times Odds divided by 10, since odds are kept in tenths. For
                // example, a stake of 100 at Odds 25 gives 250.
                lbBonus.text= TLanguage.GetContent(240583, TData<TGuessFunds>.GetData(betId).number*Singleton<GuessModel>.Instance.Odds/10);
                betListPanel.gameObject.SetActive(false);
            };
        }
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        betListPanel.gameObject.SetActive(false);
        // Odds are shown as whole part and tenths, so Odds 25 reads as 2.5.
        lbObbs.text = TLanguage.GetContent(240581,Singleton<GuessModel>.Instance.Odds/10+"."+Singleton<GuessModel>.Instance.Odds%10);
        lbSupport.text = TLanguage.GetContent(240582,Singleton<GuessModel>.Instance.Support);
        lbTodayLeft.text = TLanguage.GetContent(240585,Singleton<GuessModel>.Instance.RemainBallon);
        lbBonus.text = TLanguage.GetContent(240583, TData<TGuessFunds>.GetData(betId).number*Singleton<GuessModel>.Instance.Odds/10);
        lbRemainBallon.text = TLanguage.GetContent(240584, Singleton<ChestModel>.Instance.AllBalls);
    }

    void ClickGuess(UnityEngine.GameObject go)
    {
        // The view closes right after sending, without waiting for a reply.
        Singleton<GuessControl>.Instance.Send2603_Guess((byte)Singleton<FightModel>.Instance.mode, World.myself.id, betId);
        CloseView();
    }

}
