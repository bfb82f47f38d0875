/*
 * Displays one row of a ranking list, built by cloning a template GameObject under the same
 * parent. The constructor finds the row's child widgets, hides the head garland, wires the
 * person-center button, wraps the head sprite and texture in a HeadItem and decorates the follow
 * button. SetData stores the entry in rdata and fills gender, rank, name, follow target, trend tag
 * and flower count. SetHead and SetVIPName do nothing until SetData has stored rdata, and the
 * person-center click reads rdata.id as well.
 */
using UnityEngine;
using DORVOZA.Common;

public class BeautyRankItem : ItemView
{
    public BeautyData rdata;
    private UISprite spRank;
    private UISprite upTag;
    private UILabel upRank; 
    private UILabel labRank; 
    private UILabel labName;
    private UILabel labLocation;
    private UISprite spHead;
    private UISprite spSex;
    private UITexture texHead;
    private HeadItem headItem;
    private UISprite spHeadGarland;
    private Button btnAddFollow;
    private Button btnPersonCenter;
    private AddFollowButton addFollowButton;

    public BeautyRankItem(GameObject go)
    {
        // Assigning transform.parent keeps the world transform, so the local scale is reset to one
        // and the local position is copied from the template afterwards.
        transform = GameObject.Instantiate<GameObject>(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);
        spRank = this.FindComponent<UISprite>("ImgRank");
        labRank = this.FindComponent<UILabel>("LblRank");
        labName = this.FindComponent<UILabel>("LblName");
        upTag = this.FindComponent<UISprite>("ImgUp");
        upRank = this.FindComponent<UILabel>("LblUp");
        labLocation = this.FindComponent<UILabel>("LblLocation");
        spHead = this.FindComponent<UISprite>("HeadFg");
        spSex = this.FindComponent<UISprite>("ImgSex");
        texHead = this.FindComponent<UITexture>("HeadTex");
        // The garland stays hidden until SetVIPName asks PersonCenterModule to set it for this
        // row's id.
        spHeadGarland = transform.FindChild("HeadGarland").GetComponent<UISprite>();
        NGUITools.SetActive(spHeadGarland, false);
        btnAddFollow = transform.FindChild("BtnAddFollow").GetComponent<Button>();
        btnPersonCenter = transform.FindChild("BtnPersonCenter").GetComponent<Button>();
        btnPersonCenter.onClick = ClickPersonCenter;
        headItem = new HeadItem(spHead, texHead);
        addFollowButton = AddFollowButton.Decorate(btnAddFollow);
    }

    public void SetData(BeautyData data)
    {
        rdata = data;
        SetGender(data.gender);
        SetRank(data.rank);
        labName.text = data.name;
        addFollowButton.SetId(data.id);
        SetUpTag(data.upFlag, data.upRank);
        // The location label is filled with the flower count, not a place.
        labLocation.text = data.flowers.ToString();
    }

    public void SetHead(string headUrl)
    {
        if (rdata == null)
            return;
        // For the local player's own row, the head URL comes from PersonCenterModule's own data,
        // and the headUrl argument is ignored.
        if (World.pid == rdata.id)
            headItem.SetData(rdata.id, Singleton<PersonCenterModule>.Instance.myPcData.headUrl);
        else
            headItem.SetData(rdata.id, headUrl);
    }

    public void SetVIPName()
    {
        if (rdata == null)
            return;
        Singleton<PersonCenterModule>.Instance.SetVIPName(rdata.id, labName);
        Singleton<PersonCenterModule>.Instance.SetVIPGarland(rdata.id, spHeadGarland);
    }

    public void SetGender(byte gender)
    {
        NGUITools.SetActive(spSex, true);
        // Only gender 1 gets the boy icon; every other value, including 0, gets the girl icon.
        if (gender == 1)
            spSex.spriteName = "icon_boy";
        else
            spSex.spriteName = "icon_girl";
    }

    public void SetRank(int rank)
    {
        // Three display modes: -1 shows "--" with no sprite; any other value below 4 shows sprite
        // "NO"+rank (rank 2 gives "NO2") with an empty label; 4 and above shows the number as text
        // (12 gives "12").
        if (rank == -1)
        {
            spRank.gameObject.SetActive(false);
            labRank.text = "--";
        }
        else if (rank < 4)
        {
            spRank.gameObject.SetActive(true);
            spRank.spriteName = "NO" + rank;
            labRank.text = "";
        }
        else
        {
            spRank.gameObject.SetActive(false);
            labRank.text = rank + "";
        }
    }
    private void SetUpTag(sbyte tag ,sbyte changeRank)
    {
        // Tag 0 hides both the arrow and the count. Tag 1 shows a green rising arrow, and the
        // count only when changeRank is above 0. Tag -1 shows a red falling arrow and always shows
        // the count. For example, tag 1 with changeRank 3 shows a green "3".
        if (tag == 0)
        {
            NGUITools.SetActive(upTag, false);
            NGUITools.SetActive(upRank, false);
        }
        else
        {
            if (tag == 1) //UP
            {
                upTag.spriteName = "panel-zhandoujiesuanshangsheng";
                upRank.color = Color.green;
                if (changeRank >0)
                {
                    upRank.text = changeRank.ToString();
                    NGUITools.SetActive(upRank, true);
                }
                else
                {
                    NGUITools.SetActive(upRank, false);
                }
            
            }
            else if (tag == -1) //DOWN
            {
                upTag.spriteName = "panel-zhandoujiesuanxiajiang";
                upRank.text = changeRank.ToString();
                upRank.color = Color.red;
                NGUITools.SetActive(upRank, true);
            }
            // Any nonzero tag other than 1 or -1 still activates the arrow, keeping whatever
            // sprite it had before.
            NGUITools.SetActive(upTag,true);
        }
    }

    private void ClickPersonCenter(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenCenterView(rdata.id);
    }
}
