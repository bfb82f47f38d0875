/*
 * Fills one row of the followed-family list from a FamilyData record and opens that family's main
 * view when the family area is clicked. Awake caches the labels, flag sprite and button by child
 * path, so SetData must run after Awake. SetData keeps the record in curData, and the click
 * handler reads its fid from there.
 */
using UnityEngine;
using DORVOZA.Common;

public class FamilyFocusItem : MonoBehaviour
{
    private Transform myTran;
    private UILabel m_lblName;
    private UISprite m_spFlag;
    private UILabel m_lblRank;
    private UILabel m_lblCup;
    private UILabel m_lblMember;
    private UILabel m_lblFans;
    private Button m_btnFamily;

    public FamilyData curData;
    private void Awake()
    {
        myTran = transform;
        m_lblName = myTran.FindChild("GoFamily/LblName").GetComponent<UILabel>();
        m_spFlag = myTran.FindChild("GoFamily/ImgFlag").GetComponent<UISprite>();
        m_lblRank = myTran.FindChild("LblRank").GetComponent<UILabel>();
        m_lblCup = myTran.FindChild("LblCup").GetComponent<UILabel>();
        m_lblMember = myTran.FindChild("LblMember").GetComponent<UILabel>();
        m_lblFans = myTran.FindChild("LblFans").GetComponent<UILabel>();
        m_btnFamily = myTran.FindChild("GoFamily").GetComponent<Button>();
        m_btnFamily.onClick = ClickFamily;
    }

    private void ClickFamily(GameObject go)
    {
        // Sends the fid of whatever record was bound last; clicking before any SetData has no
        // record to read.
        Singleton<FamilyModel>.Instance.OpenOtherFamilyView(curData.fid);
    }

    public void SetActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void SetData(FamilyData data)
    {
        curData = data;
        m_lblName.text = data.name;
        m_spFlag.spriteName = FamilyModel.GetFamilyFlagIconName(data.flag);
        // A cupRank of 0 shows a localized text instead of a number; any other rank is printed as
        // is.
        if(data.cupRank == 0)
            m_lblRank.text = Com.Data.TLanguage.GetContent(240207);
        else
            m_lblRank.text = data.cupRank.ToString();
        m_lblCup.text = data.curCup.ToString();
        // The member count is shown against the limit from the family table row for the family's
        // level, e.g. 12 members at a level whose limit is 30 gives "12/30".
        m_lblMember.text = data.memberNum + "/" + Com.Data.TData<Com.Data.TFamily>.GetData((int)data.level).member_count_limit;
        m_lblFans.text = data.fansNum.ToString();
    }
}
