/*
 * Shows one attached reward, made as a clone of a hidden template. SetData follows only the first
 * set flag among isItem, isTex, isMaterial and isGarland and fills that widget. It then switches
 * each kind's main widget on or off and writes the count label. The skin texture comes either
 * asynchronously from asset bundles or synchronously from a resource path.
 */
using UnityEngine;
using Com.Data;

public class MailRewardItem : ItemView
{
    UITexture rewardSkinIcon;
    UISprite rewardItemIcon;
    UISprite rewardMaterialIcon;
    UISprite rewardGarlandIcon;
    UISprite rewardGarlandEdge1;
    UISprite rewardGarlandEdge2;

    UILabel rewardMaterialLevel;
    UILabel rewardNum;


    public MailRewardItem(GameObject go)
    {
        transform = Object.Instantiate<GameObject>(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;

        FillNameData(transform);

        rewardSkinIcon = FindComponent<UITexture>("RewardSkinIcon");
        rewardItemIcon = FindComponent<UISprite>("RewardItemIcon");
        rewardGarlandIcon = FindComponent<UISprite>("RewardGarlandIcon");
        rewardGarlandEdge1 = FindComponent<UISprite>("RewardGarlandEdge1");
        rewardGarlandEdge2 = FindComponent<UISprite>("RewardGarlandEdge2");

        rewardMaterialIcon = FindComponent<UISprite>("RewardMaterialIcon");
        rewardMaterialLevel = FindComponent<UILabel>("RewardMaterialLevel");

        rewardNum = FindComponent<UILabel>("RewardNum");

    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public  void SetData(MailRewardData data)
    {
        Texture tex;

        int level;
        // The order of these branches decides the display when an id sets several flags; isItem
        // wins over all the others.
        if (data.isItem)
        {
            rewardItemIcon.spriteName = data.iconName;
        }
        else if (data.isTex)
        {
            // With asset bundles the texture is assigned later in the load callback. Otherwise it
            // is loaded at once from a path under the head or stamp folder.
            if (AppStart.UseAssetbundle)
            {
                AssetManager.Instance.LoadAsset<Texture>(data.iconName, (loadedTex) =>
                {
                    rewardSkinIcon.mainTexture = loadedTex;
                });
            }
            else
            {
                // Player, light and speed-effect icons come from the head folder. All other
                // texture ids come from the stamp folder.
                if (Com.Data.TData<Com.Data.TPlayer>.Contains(data.itemID) ||
                    Com.Data.TData<Com.Data.TLight>.Contains(data.itemID) || Com.Data.TData<Com.Data.TSpeedEffect>.Contains(data.itemID))
                    tex = ResManager.Instance.Load(string.Format("AssetBundle/Image/head/{0}", data.iconName), typeof(Texture)) as Texture;
                else
                    tex = ResManager.Instance.Load(string.Format("AssetBundle/Image/stamp/{0}", data.iconName), typeof(Texture)) as Texture;
                rewardSkinIcon.mainTexture = tex;
            }
        }
        else if (data.isMaterial)
        {
            // Only TItems entries have a level. For other materials the level label is hidden by
            // the SetActive call below.
            if(TData<TItems>.Contains(data.itemID))
            {
                level = TData<TItems>.GetData(data.itemID).level;
                rewardMaterialLevel.text = DecorationModel.GetRomaNumber(level);
            }

            NGUITools.SetActive(rewardMaterialLevel, TData<TItems>.Contains(data.itemID));
            rewardMaterialIcon.spriteName = data.iconName;
        }
        else if (data.isGarland)
        {
           rewardGarlandIcon.spriteName =  TGarland.GetGarlandByID((uint)data.itemID);
           rewardGarlandEdge1.spriteName = TGarland.GetGarlandEdgeByID((uint)data.itemID,0);
           rewardGarlandEdge2.spriteName = TGarland.GetGarlandEdgeByID((uint)data.itemID,1);
        }
        // The skin texture is shown only for texture rewards that are not also fixed items,
        // matching the branch order above.
        NGUITools.SetActive(rewardSkinIcon, !data.isItem && data.isTex);
        NGUITools.SetActive(rewardItemIcon, data.isItem);
        NGUITools.SetActive(rewardMaterialIcon, data.isMaterial);
        NGUITools.SetActive(rewardGarlandIcon, data.isGarland);

        // A rewardNum of 3 is shown as "x3".
        rewardNum.text = string.Format("x{0}", data.rewardNum.ToString());
    }

    public void SetPos(Vector2 pos)
    {
        transform.localPosition = pos;
    }


}
