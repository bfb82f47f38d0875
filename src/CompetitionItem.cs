/*
 * Wraps one member row of the competition lists: name, gender icon, head, online marker, captain
 * label, and a button that toggles fighter status. SetData fills the row from a TeamData and the
 * leader pid in CompetitionModel. SetParent moves the row into the fighter or member list and sets
 * the button text. OnClick sends the add or kick request and opens WaitingView, which
 * CompetitionView closes when a 1107 or 1108 command arrives.
 */
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class CompetitionItem : UserItemView
{
    UILabel lbName;
    bool isFighter;
    public TeamData Data;
    Button btnChange;

    UISprite imgGradeIcon;
    UILabel lbGrade;

    UISprite imgSex;
    HeadItem headItem;
    UILabel btnName;
    GameObject goOnline;
    UISprite bg;

    public CompetitionItem(GameObject go)
    {
        transform = go.transform;
        FillNameData(transform);

        lbName = FindComponent<UILabel>("LbName");

        btnChange = FindComponent<Button>("BtnChange");
        btnChange.onClick += OnClick;
        btnName = FindComponent<UILabel>("LbChange");

        imgGradeIcon = FindComponent<UISprite>("ImgGradeIcon");
        lbGrade = FindComponent<UILabel>("LblGrade");

        imgSex = FindComponent<UISprite>("ImgSex");
        headItem = new HeadItem(FindComponent<UISprite>("HeadFg"), FindComponent<UITexture>("PcHeadTex"));

        goOnline = FindTransform("SpOnline").gameObject;

        bg = FindComponent<UISprite>("ImgBg");

        // The grade icon, star and grade text are hidden and cleared once at construction, and
        // nothing in this class shows them again.
        imgGradeIcon.gameObject.SetActive(false);
        FindTransform("StarIcon").gameObject.SetActive(false);
        lbGrade.text = "";
	}

    public void SetData(TeamData data)
    {
        Data = data;
        lbName.text = data.name;
        // The leader's row has no change button and shows the captain label instead. Every other
        // row gets the button and no label.
        btnChange.SetActive(data.pid != Singleton<CompetitionModel>.Instance.LeaderPid);
        GetComponentWithCache<UILabel>("LbCaptain").gameObject.SetActive(data.pid == Singleton<CompetitionModel>.Instance.LeaderPid);
        transform.gameObject.SetActive(true);

        if (data.gender == 1)
            imgSex.spriteName = "icon_boy";
        else
            imgSex.spriteName = "icon_girl";

        headItem.SetData(data.pid, false);

        UpdateOnline();

        // The local player's own row gets a different background sprite.
        if(data.pid == World.pid)
        {
            bg.spriteName = "panel-di2";
        }
        else
        {
            bg.spriteName = "panel-di1";
        }
    }

    public void UpdateOnline()
    {
        // Reads Data, so it only works after SetData has run.
        goOnline.SetActive(Singleton<CompetitionModel>.Instance.IsOnline(Data.pid));
    }

    public void SetParent(Transform parent,bool isFighter)
    {
        // The old local position is written as the world position after reparenting.
        // CompetitionView then sets the final local position with SetLocalPos.
        Vector3 position = transform.localPosition;
        transform.parent = parent;
        transform.position = position;
        transform.localScale = Vector3.one;

        this.isFighter = isFighter;

        if (isFighter)
            btnName.text = TLanguage.GetContent(240557);
        else
            btnName.text = TLanguage.GetContent(240558);
    }

    /// <summary>
    /// The isFighter value from the last SetParent call decides whether this sends a kick (1108) or
    /// an add (1107).
    /// </summary>
    void OnClick(GameObject go)
    {
        if(isFighter)
        {
            Singleton<CompetitionControl>.Instance.Send1108_KickFighter(Data.pid);
        }
        else
        {
            Singleton<CompetitionControl>.Instance.Send1107_AddFighter(Data.pid);
        }
        Singleton<WaitingView>.Instance.OpenView();
    }
}
