/*
 * Shows one chest reward entry, which is a clone of a template object. The entry shows either a
 * skin, with a name and icon looked up by item ID, or a fragment reward with a count. SetData
 * picks the mode and toggles the matching widgets. SetPosByIndex lays the clones out in a
 * horizontal row, starting from the template's position.
 */
using Com.Data;
using UnityEngine;

public class ChestRewardItem : ItemView
{
    private float posX;
    private float posY;
    /// <summary>
    /// Horizontal spacing between entries, so SetPosByIndex puts index 2 at posX + 340.
    /// </summary>
    private float itemGap = 170f;

    private GameObject skinBg;
    //皮肤icon
    private UITexture skinIcon;
    //箱子碎片icon
    private UISprite fragIcon;
    //箱子名称
    private UILabel lblChestName;
    //数量的底
    private GameObject goChestCount;
    //箱子碎片数量
    private UILabel lblChestCount;

    public ChestRewardItem(GameObject go)
    {
        // The template itself is never moved. Each clone copies its parent, unit scale and
        // position, so index offsets start from the template's spot.
        transform = GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;

        FillNameData(transform);

        skinBg = FindTransform("SkinBg").gameObject;
        skinIcon = this.FindComponent<UITexture>("TexChestIcon");
        fragIcon = this.FindComponent<UISprite>("SpChestIcon");
        lblChestName = this.FindComponent<UILabel>("ChestName");
        goChestCount = FindTransform("ItemCountBg").gameObject;
        lblChestCount = this.FindComponent<UILabel>("ChestCount");

        // The cloned starting position is stored as the base that SetPosByIndex offsets from.
        posX = transform.localPosition.x;
        posY = transform.localPosition.y;
    }

    public void SetData(int itemID, int itemType)
    {
        // Type 1 is a skin and types 2 and 3 are fragments; for fragments, itemID is passed on as
        // the count to show. Any other type updates no text or icon, and hides the skin
        // background, fragment icon and count background.
        if (itemType == 1) SetSkinData(itemID);
        else if (itemType == 2 || itemType == 3) SetFragData(itemID);

        skinBg.SetActive(itemType == 1);
        NGUITools.SetActive(fragIcon, itemType == 2 || itemType == 3);
        goChestCount.SetActive(itemType == 2 || itemType == 3);
    }

    private void SetSkinData(int skinID) 
    {
        // An ID of 0 leaves the name and icon as they were, though SetData still shows the skin
        // background for it.
        if(skinID == 0) return;
        // The TMall type chooses the table that holds the name and image. Types 2, 3 and 5 read
        // their own tables, and every other type falls back to TPlayer by item ID, using its head
        // image.
        int iType = TData<TMall>.GetData(skinID).type;
        string avatarName = "";
        string imageName = "";
        switch (iType) 
        {
            case 2:
                TSpeedEffect effcetData = TData<TSpeedEffect>.GetData(skinID);
                avatarName = effcetData.name;
                imageName = effcetData.image;
                break;
            case 3:
                TLight lightData = TData<TLight>.GetData(skinID);
                avatarName = lightData.name;
                imageName = lightData.bigImage;
                break;
            case 5:
                TWings wingData = TData<TWings>.GetData(skinID);
                avatarName = wingData.name;
                imageName = wingData.image;
                break;
            default:
                TPlayer playerData = TPlayer.GetBodyByItemID((uint)skinID);
                avatarName = playerData.name;
                imageName = playerData.head;
                break;
        }

        lblChestCount.text = "";
        lblChestName.text = avatarName;
        // With asset bundles, the icon is set in a callback once loading finishes; otherwise it is
        // loaded at once from the head image folder.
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
    }

    private void SetFragData(int fragNum)
    {
        // fragNum fills the first placeholder of the language text; the name label gets a fixed
        // language text.
        lblChestCount.text = string.Format(Com.Data.TLanguage.GetContent(240754), fragNum);
        lblChestName.text = Com.Data.TLanguage.GetContent(240755);
    }

    public void SetPosByIndex(int index)
    {
        // Entries only move along x; the template's y is kept, and the clone is shown once placed.
        transform.localPosition = new Vector2(posX + index * itemGap, posY);
        transform.gameObject.SetActive(true);
    }
}
