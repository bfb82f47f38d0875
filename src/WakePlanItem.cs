/*
 * Shows one reward entry for returning or recalling players. SetData stores a ComeBackData, and
 * UpdateItem sets the claim button, the claimed marker, the description and the first reward
 * according to status and type. Type 1 reads the reward from TReturnReward, and any other type
 * reads it from TRecallReward. Pressing the button sends a claim through MonthSignControl only
 * when status is 2. The item does not refresh itself afterwards; that needs another SetData or
 * UpdateItem call.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// 召回领取项
/// </summary>
public class WakePlanItem : ItemView {
    /// <summary>
    /// 精灵图片,容器1
    /// </summary>
    private UITexture m_texSnake;

    /// <summary>
    /// 精灵图片,容器2
    /// </summary>
    private UISprite m_spIcon;

    /// <summary>
    /// 描述
    /// </summary>
    private UILabel m_lblDesc;

    /// <summary>
    /// 奖励数
    /// </summary>
    private UILabel m_lblReward;

    /// <summary>
    /// 已经领取
    /// </summary>
    private GameObject m_goAreadyGet;

    /// <summary>
    /// 领取按钮
    /// </summary>
    private Button m_btnGet;

    /// <summary>
    /// 数据
    /// </summary>
    public ComeBackData curData;

    public WakePlanItem(GameObject go)
    {
        // Wraps the given object directly instead of cloning it, unlike MysteryShopItem.
        transform = go.transform;
        FillNameData(transform);
        m_texSnake = FindComponent<UITexture>("texRewardSnake");
        m_spIcon = FindComponent<UISprite>("ImgIcon");
        m_lblDesc = FindComponent<UILabel>("LblDesc");
        m_lblReward = FindComponent<UILabel>("LblReward");
        m_goAreadyGet = FindTransform("GoAleadyGet").gameObject;
        m_goAreadyGet.SetActive(false);
        FindComponent<UILabel>("LblAlreadyGet").text= TLanguage.GetContent(240485);
        m_btnGet = FindComponent<Button>("BtnGet");
        m_btnGet.onClick = ClickBtnGet;
        m_btnGet.label.text = TLanguage.GetContent(240577);
    }

    private void ClickBtnGet(GameObject go)
    {
        // With status 0 the grey button stays visible, but clicking it does nothing.
        if(curData!=null&& curData.status== 2)
        {
            Singleton<MonthSignControl>.Instance.GetComeBackReward(curData.id, curData.type);
        }
    }

    /// <summary>
    /// place==1,返回豪礼，2，召回豪礼，service取的数据
    /// </summary>
    public void SetData(ComeBackData data)
    {
        curData = data;
        UpdateItem();
    }

    /// <summary>
    /// 0不可领取，1已领取，2可领取
    /// </summary>
    public void UpdateItem()
    {
        // Status 2 shows the active sprite, 1 hides the button and shows the claimed marker, and
        // any other value shows the grey button.
        if (curData.status == 2)
        {
            m_btnGet.background.spriteName = "button-siliao";
            m_btnGet.SetActive(true);
            m_goAreadyGet.SetActive(false);
        }
        else if (curData.status == 1)
        {
            m_btnGet.SetActive(false);
            m_goAreadyGet.SetActive(true);
        }
        else
        {
            m_btnGet.background.spriteName = "button-hui";
            m_btnGet.SetActive(true);
            m_goAreadyGet.SetActive(false);
        }

        if (curData.type == 1)
        {
            TReturnReward reward = TData<TReturnReward>.GetData(curData.id);
            m_lblDesc.text = reward.description;
            // Only the first pair of the reward collection is shown: its key is the reward type
            // and its value the amount or id; the break ends the loop after one.
            foreach (var VARIABLE in reward.reward)
            {
                KeyValuePair<int, int> va = VARIABLE;
                SetRewardView(va.Key, va.Value);
                break;
            }
        }
        else
        {
            TRecallReward reward = TData<TRecallReward>.GetData(curData.id);
            // recall_number is passed as both the first and third argument, with the model's
            // current recall count between them.
            m_lblDesc.text = TLanguage.GetContent(240883, reward.recall_number, Singleton<MonthSignModel>.Instance.curRecallNum,reward.recall_number);            
            foreach (var VARIABLE in reward.reward)
            {
                KeyValuePair<int, int> va = VARIABLE;
                SetRewardView(va.Key, va.Value);
                break;
            }
        }
    }

    public void SetRewardView(int type, int value)
    {
        // The texture is cleared first, so no earlier image lingers while an asynchronous load is
        // pending or after switching to a sprite.
        this.m_texSnake.mainTexture = null;

        // Types 1 and 2 show fixed currency sprites with the amount. Any other type treats value
        // as a TPlayer id and shows that body's texture and name with a count of one.
        if (type == 1) //气球
        {
            NGUITools.SetActive(this.m_spIcon, true);
            NGUITools.SetActive(this.m_texSnake, false);
            m_spIcon.spriteName = "panel-qiqiu";
            this.m_lblReward.text = "x" + value;
        }
        else if (type == 2) //糖果
        {
            NGUITools.SetActive(this.m_spIcon, true);
            NGUITools.SetActive(this.m_texSnake, false);
            m_spIcon.spriteName = "icon-tangguo";
            this.m_lblReward.text = "x" + value;
        }
        else
        {
            NGUITools.SetActive(this.m_spIcon, false);
            NGUITools.SetActive(this.m_texSnake, true);
            var _item_str = TData<TPlayer>.GetData(value);
            // With asset bundles the texture arrives in a callback; otherwise it is loaded at once
            // from the head image folder by body name.
            if (AppStart.UseAssetbundle)
            {
                AssetManager.Instance.LoadAsset<Texture>(_item_str.body,
                    (Texture texTmp) => { m_texSnake.mainTexture = texTmp; });
            }
            else
            {
                Texture itemTextrue =
                    ResManager.Instance.Load(string.Format("AssetBundle/Image/head/{0}", _item_str.body),
                        typeof(Texture)) as Texture;
                this.m_texSnake.mainTexture = itemTextrue;
            }

            m_lblReward.text = _item_str.name + "x1";
        }
    }
}
