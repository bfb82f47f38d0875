/*
 * Displays one skin in a fragment exchange grid as a clone of a template. The clone shows the
 * skin's name, icon and fragment price, or an owned label instead. SetData stores the TMall row
 * and resolves the name and image by type. GetItemCost picks the price by comparing the row with
 * MallModel's newProductID, and HideItem switches between price and owned label. SetPosByIndex
 * lays the clones out four per row.
 */
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class FragItem : ItemView
{
    private float posX;
    private float posY;
    /// <summary>
    /// Kept after SetData so that HideItem and GetItemCost can recompute the price; both read it,
    /// so SetData must run before them.
    /// </summary>
    public TMall mallData;

    //皮肤icon
    private UITexture skinIcon;
    //皮肤名称
    private UILabel skinName;
    //已获得文字
    private UILabel FragGot;
    //碎片数量
    private UILabel FragCount;
    //碎片icon
    private UISprite skinFrag;
    private bool isHide = false;

    /// <summary>
    /// Cell size of the grid used by SetPosByIndex.
    /// </summary>
    private float itemWidth = 240f;
    private float itemHeight = 280f;

    public FragItem(GameObject go)
    {
        transform = GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;

        FillNameData(transform);

        // The template's position is the top-left cell, and every index is offset from it.
        posX = transform.localPosition.x;
        posY = transform.localPosition.y;

        skinIcon = this.FindComponent<UITexture>("SkinIcon");
        skinName = this.FindComponent<UILabel>("LblName");
        FragGot = this.FindComponent<UILabel>("LblFragmentGot");
        FragCount = this.FindComponent<UILabel>("LblFragmentNum");
        skinFrag = this.FindComponent<UISprite>("SkinFragment");
    }

    public void SetData(TMall data) 
    {
        mallData = data;
        // The type is read again from the table by id rather than from the passed row. It picks
        // the name and image source the same way as the chest reward entry.
        int iType = TData<TMall>.GetData(data.id).type;
        string avatarName = "";
        string imageName = "";
        switch (iType)
        {
            case 2:
                TSpeedEffect effcetData = TData<TSpeedEffect>.GetData(data.id);
                avatarName = effcetData.name;
                imageName = effcetData.image;
                break;
            case 3:
                TLight lightData = TData<TLight>.GetData(data.id);
                avatarName = lightData.name;
                imageName = lightData.bigImage;
                break;
            case 5:
                TWings wingData = TData<TWings>.GetData(data.id);
                avatarName = wingData.name;
                imageName = wingData.image;
                break;
            default:
                TPlayer playerData = TPlayer.GetBodyByItemID((uint)data.id);
                avatarName = playerData.name;
                imageName = playerData.head;
                break;
        }

        // An asset bundle load sets the icon in a callback, so the icon may appear after SetData
        // returns; the other path sets it right away.
        if (AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAsset<Texture>(imageName,
                delegate(Texture tex)
                {
                    skinIcon.mainTexture = tex;
                }
            );
        }
        else
        {
            Texture tex = ResManager.Instance.Load(string.Format("AssetBundle/Image/head/{0}", imageName), typeof(Texture)) as Texture;
            skinIcon.mainTexture = tex;
        }

        skinName.text = avatarName;
        FragCount.text = GetItemCost();
    }

    public void HideItem(bool ishide)
    {
        // Hiding shows only the owned label; showing brings back the fragment icon and the price.
        NGUITools.SetActive(skinFrag, !ishide);
        NGUITools.SetActive(FragGot, ishide);
        NGUITools.SetActive(FragCount, !ishide);

        isHide = ishide;

        if (ishide)
            FragGot.text = Com.Data.TLanguage.GetContent(240756);
        else 
            FragCount.text = GetItemCost();
    }

    public void SetPosByIndex(int index)
    {
        int line = index / 4;
        int row = index % 4;
        transform.localPosition = new Vector2(posX + row * itemWidth, posY - line * itemHeight);
        transform.gameObject.SetActive(true);
    }

    private string GetItemCost()
    {
        string str = "";
        // The current new product costs costFrag, and any other item costs costFragOver.
        if(mallData.id == Singleton<MallModel>.Instance.newProductID) str = mallData.costFrag.ToString();
        else str = mallData.costFragOver.ToString();
        return str;
    }

    public Button GetButton()
    {
        return transform.GetComponent<Button>();
    }
}
