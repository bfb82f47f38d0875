/*
 * Binds one recommended-family row from a PFriendGuildInfo. SetData fills the id, flag, name,
 * member count against the level's limit, and the friend's and first leader's names, sexes and
 * fallback heads. The row's buttons join the family, open a profile or open the family view, all
 * through fgData, so SetData must run before any click. SetName and UpdateFHead/UpdatePHead are
 * later calls that swap in VIP-styled names and loaded head pictures.
 */
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;
public class FamilyRecommendItem : ItemView
{
    UILabel m_lblId;
    UILabel m_lblName;
    UISprite m_spFlag;
    UILabel m_lblMember;
    UILabel m_lblFName;
    UISprite m_spFHead;
    UITexture m_texFHead;
    UISprite m_spFSex;
    UILabel m_lblPName;
    UISprite m_spPHead;
    UITexture m_texPHead;
    UISprite m_spPSex;
    Button m_btnJoin;
    Button m_btnPatriarch;
    Button m_btnFriend;
    Button m_btnFamily;

    public PFriendGuildInfo fgData;

    public FamilyRecommendItem(GameObject go)
    {
        // Wraps the given object directly; unlike FamilyDescItem, it makes no clone.
        transform = go.transform;
        FillNameData(transform);

        m_lblId = FindComponent<UILabel>("LblID");
        m_lblName = FindComponent<UILabel>("LblName");
        m_spFlag = FindComponent<UISprite>("ImgFlag");
        m_lblMember = FindComponent<UILabel>("LblMember");
        m_lblFName = FindComponent<UILabel>("LblFName");
        m_spFHead = FindComponent<UISprite>("FHeadFg");
        m_texFHead = FindComponent<UITexture>("FHeadFgTex");
        m_spFSex = FindComponent<UISprite>("ImgFSex");
        m_lblPName = FindComponent<UILabel>("LblPName");
        m_spPHead = FindComponent<UISprite>("PHeadFg");
        m_texPHead = FindComponent<UITexture>("PHeadFgTex");
        m_spPSex = FindComponent<UISprite>("ImgPSex");
        m_btnJoin = FindComponent<Button>("BtnJoin");
        m_btnJoin.onClick = ClickJoin;
        m_btnJoin.label.text = TLanguage.GetContent((int)TLanguageKey.JOIN_FAMILY);
        m_btnPatriarch = FindComponent<Button>("GoPatriarch");
        m_btnPatriarch.onClick = ClickPatriarch;
        m_btnFriend = FindComponent<Button>("GoFriend");
        m_btnFriend.onClick = ClickFriend;
        m_btnFamily = FindComponent<Button>("GoFamily");
        m_btnFamily.onClick = ClickFamily;
    }

    void ClickJoin(GameObject go)
    {
        Singleton<FamilyControl>.Instance.JoinFamilyReq(fgData.guild_id);
    }

    void ClickPatriarch(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(fgData.first_leader_id ,true,true);
    }

    void ClickFriend(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(fgData.friend_id, true, true);
    }

    void ClickFamily(GameObject go)
    {
        Singleton<FamilyModel>.Instance.OpenOtherFamilyView(fgData.guild_id);
    }

    public void SetData(PFriendGuildInfo data)
    {
        fgData = data;
        // The member limit comes from the TFamily row keyed by the family's level.
        TFamily tData = TData<TFamily>.GetData(data.level);
        m_lblId.text = data.guild_id + "";
        m_spFlag.spriteName = FamilyModel.GetFamilyFlagIconName(data.flag);
        m_lblName.text = data.name;
        m_lblMember.text = data.member_num + "/" + tData.member_count_limit;

        // The fallback head is picked by id mod 3, giving friendhead1 to friendhead3. For example,
        // friend_id 7 gives 7 % 3 + 1 = 2.
        m_spFHead.spriteName = "friendhead" + (data.friend_id % 3 + 1);
        SetSex(m_spFSex, data.friend_gender);
        m_lblFName.text = data.friend_name;

        m_spPHead.spriteName = "friendhead" + (data.first_leader_id % 3 + 1);
        SetSex(m_spPSex, data.first_leader_gender);
        m_lblPName.text = data.first_leader_name;
    }

    public void SetSex(UISprite sp, int sex)
    {
        // Every value other than 1 shows the girl icon, including unknown values.
        if (sex == 1)//男孩:1
           sp.spriteName = "icon_boy";
       else//女孩:2
           sp.spriteName = "icon_girl";
    }

    public void SetName()
    {
        // Returns early when the constructor did not find LblName.
        if (m_lblName == null)
            return;
        Singleton<PersonCenterModule>.Instance.SetVIPName(fgData.first_leader_id, m_lblPName, 1);
        Singleton<PersonCenterModule>.Instance.SetVIPName(fgData.friend_id, m_lblFName, 1);
    }

    public void UpdateFHead(string url)
    {
        UpdateHead(url, m_texFHead, m_spFHead);
    }

    public void UpdatePHead(string url)
    {
        UpdateHead(url, m_texPHead, m_spPHead);
    }

    public void UpdateHead(string url, UITexture texHead, UISprite spHead)
    {
        if (texHead == null) return;
        // An empty url clears the texture and shows the sprite head in its place.
        if (string.IsNullOrEmpty(url))
        {
            texHead.mainTexture = null;
            NGUITools.SetActive(texHead, false);
            NGUITools.SetActive(spHead, true);
        }
        else
            AssetManager.Instance.LoadHead(url,
                delegate(UnityEngine.Object obj)
                {
                    Texture2D texture2D = obj as Texture2D;
                    if (texture2D != null && Singleton<FamilyNearView>.Instance.isOpened && texHead != null)
                    {
                        NGUITools.SetActive(texHead, true);
                        texHead.mainTexture = texture2D;
                        NGUITools.SetActive(spHead, false);
                    }
                }
                );
    }
}
