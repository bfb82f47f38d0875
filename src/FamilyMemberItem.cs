/*
 * Builds one row of the family member list by cloning a template object under the same parent and
 * wiring its labels and buttons. SetItem binds a FamilyPlayerData and switches the row between the
 * player's own layout (second background, job and contribution help buttons) and another member's
 * layout (extend dots shown). SetPos places the row by index below the template's position, and
 * SetHead and SetName fill the head image and name once those arrive. Clicking the extend button
 * builds a list of action ids from the player's position and the member's job and hands it to
 * FamilyMemberView.
 */
using UnityEngine;
using System.Collections.Generic;
using DORVOZA.Common;


public class FamilyMemberItem : ItemView
{
    public FamilyPlayerData playerInfo;

    /// <summary>
    /// Vertical spacing between rows, used by SetPos.
    /// </summary>
    private float itemHeight = 80f;

    private HeadItem HeadItem;
    private UISprite spHead;
    private UISprite spSex;
    private UITexture texHead;
    private UILabel lblName;
    private UILabel lblContribution;
    private UILabel lblJob;
    private UILabel lblStatus;
    private Transform trGrade;
    private UISprite spGradeIcon;
    private UILabel lblGrade;
    private UISprite ImgBg;
    private UISprite ImgBg2;
    private Button btnExtend;
    private Button btnPersonCenter;
    private Button btnJob;
    private Button btnContribution;

    private float itemX;
    private float itemY;


    /// <summary>
    /// Action ids built on each extend click and emptied right after.
    /// </summary>
    private List<int> listBtn = new List<int>();

    public FamilyMemberItem(GameObject go)
    {
        // The row is a clone placed under the template's parent; the template itself is left
        // unchanged.
        transform = (GameObject.Instantiate(go) as GameObject).transform;
        transform.parent = go.transform.parent;
        FillNameData(transform);
        spHead = FindComponent<UISprite>("HeadFg");
        texHead = FindComponent<UITexture>("PcHeadTex");
        HeadItem = new HeadItem(spHead, texHead);
        spSex = FindComponent<UISprite>("ImgSex");
        lblName = FindComponent<UILabel>("LblName");
        lblContribution = FindComponent<UILabel>("LblContribution");
        lblJob = FindComponent<UILabel>("LblJob");
        lblStatus = FindComponent<UILabel>("LblStatus");
        trGrade = FindTransform("GoGrade");
        spGradeIcon = FindComponent<UISprite>("ImgGradeIcon");
        lblGrade = FindComponent<UILabel>("LblGrade");
        ImgBg = FindComponent<UISprite>("ImgBg");
        ImgBg2 = FindComponent<UISprite>("ImgBg2");

        btnExtend = FindComponent<Button>("BtnExtend");
        btnPersonCenter = FindComponent<Button>("BtnPersonCenter");
        btnJob = FindComponent<Button>("BtnMember");
        btnContribution = FindComponent<Button>("BtnContribution");

        // The template's local position is the anchor: row index 0 sits on it.
        itemX = go.transform.localPosition.x;
        itemY = go.transform.localPosition.y;

        btnExtend.onClick = OnClickExtend;
        btnPersonCenter.onClick = OnClickPersonCenter;
        btnJob.onClick = OnClickJob;
        btnContribution.onClick = OnClickContribution;
    }


    /// <summary>
    /// 设置item，并显示
    /// </summary>
    /// <param name="data"></param>
    public void SetItem(FamilyPlayerData data)
    {
        this.playerInfo = data;
		// isChar marks the player's own row; it decides the background, the help buttons and
		// whether the extend dots show.
		bool isChar = World.pid == data.pid;
        transform.localScale = Vector3.one;
		NGUITools.SetActive (ImgBg, !isChar);
		NGUITools.SetActive (ImgBg2, isChar);

		btnJob.SetActive (isChar);
		btnContribution.SetActive (isChar);

        SetActive(true);
        SetSex(data.sex);
        SetGrade(data.allStar);
        SetExtend(!isChar);
        SetName(data.name);
        SetContribution(data.weekContribution, data.totalContribution);
        SetJob(data.job);

        lblStatus.text = FamilyModel.GetOnlineStatus(data.status);
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    /// <param name="headUrl"></param>
    public void SetHead(string headUrl)
    {
        HeadItem.SetData(playerInfo.pid, headUrl);
    }

    /// <summary>
    /// 设置名称
    /// </summary>
    public void SetName()
    {
        if (playerInfo == null)
            return;

        // Calls the SetName overload that takes the pid and this row's label; does nothing until
        // SetItem has run.
        SetName(playerInfo.pid, this.lblName);
    }

    public void SetName(string name)
    {
        lblName.text = name;
    }

    /// <summary>
    /// 设置性别
    /// </summary>
    /// <param name="sex"></param>
    private void SetSex(int sex)
    {
        // Sex 1 selects the boy icon; any other value, 0 included, selects the girl icon.
        if (sex == 1)
            spSex.spriteName = "icon_boy";
        else
            spSex.spriteName = "icon_girl";
    }

    /// <summary>
    /// 设置段位
    /// </summary>
    /// <param name="score"></param>
    private void SetGrade(int score)
    {
        // The allStar score is passed straight through as the grade id for both the name text and
        // the icon.
        int gradeId = score;
        lblGrade.text = Com.Data.TGrade.GetGradeNameAndStar(gradeId);
        spGradeIcon.spriteName = PersonCenterModule.GetGradeIcon(gradeId);
    }

    /// <summary>
    /// 设置贡献值
    /// </summary>
    /// <param name="weekContribution">周贡献</param>
    /// <param name="totalContribution">累积贡献值</param>
    public void SetContribution(uint weekContribution, uint totalContribution)
    {
        // Shown as week/total, e.g. 15 and 300 give "15/300".
        lblContribution.text = weekContribution + "/" + totalContribution;
    }

    /// <summary>
    /// 设置职位
    /// </summary>
    /// <param name="job"></param>
    public void SetJob(byte job)
    {
        lblJob.text = FamilyModel.GetPositionName(job);
    }

    /// <summary>
    /// 设置拓展按钮状态
    /// </summary>
    /// <param name="isActive"></param>
    private void SetExtend(bool isActive)
    {
        // Children pointBg1 to pointBg3 are toggled together.
        for (int i = 1; i <= 3; i++)
        {
            btnExtend.FindChild("pointBg" + i).SetActive(isActive);
        }
    }

    /// <summary>
    /// 设置坐标
    /// </summary>
    /// <param name="index"></param>
    public void SetPos(int index)
    {
        // Index 2 with the template at y = 0 gives y = -160.
        this.transform.localPosition = new Vector2(itemX, itemY - itemHeight * index);
    }

    /// <summary>
    /// 点击展开按钮
    /// </summary>
    /// <param name="go"></param>
    void OnClickExtend(GameObject go)
    {
        // The player's own row offers no actions.
        if (World.pid == playerInfo.pid)
            return;
        Vector2 pos = go.transform.position;
        uint myPosition = Singleton<FamilyModel>.Instance.myFamilyInfo.position;
        uint position = playerInfo.job;

        // Ids are added only inside the player's own family: position 1 gets ids by the member's
        // job plus 7, position 2 gets ids only for jobs 3 to 5 plus 7 for jobs above 2. Id 8 is
        // always added last, so every other case gets just 8; position 1 viewing job 4 gets 1, 2,
        // 3, 7, 8.
        if (Singleton<FamilyModel>.Instance.IsMyFamily())
        {


            //我是族长
            if (myPosition == 1)
            {
                if (position < 5)
                    listBtn.Add(1);
                if (position == 5)
                    listBtn.Add(4);
                if (position == 4)
                {
                    listBtn.Add(2);
                    listBtn.Add(3);
                }
                if (position == 3)
                    listBtn.Add(6);
                if (position == 2)
                    listBtn.Add(5);
                listBtn.Add(7);

            }
            //副族长
            else if (myPosition == 2)
            {
                if (position == 3)
                    listBtn.Add(6);
                if (position == 4)
                    listBtn.Add(3);
                if (position == 5)
                    listBtn.Add(4);
                if (position > 2)
                listBtn.Add(7);
            }
        }

        listBtn.Add(8);
        Singleton<FamilyMemberView>.Instance.SetExtend(this, listBtn, playerInfo,pos);
        // The same List instance is passed, not a copy, and it is cleared afterwards so the next
        // click starts empty.
        listBtn.Clear();
    }

    /// <summary>
    /// 点击前往个人中心
    /// </summary>
    /// <param name="go"></param>
    void OnClickPersonCenter(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(playerInfo.pid);
    }

    /// <summary>
    /// 点击职位说明
    /// </summary>
    /// <param name="go"></param>
    void OnClickJob(GameObject go)
    {
       Singleton<FamilyDescView>.Instance.OpenView();
    }

    /// <summary>
    /// 点击贡献值规则
    /// </summary>
    /// <param name="go"></param>
    void OnClickContribution(GameObject go)
    {
        Singleton<CommonDescView>.Instance.ShowDescView(240446, 240447);
    }
}
