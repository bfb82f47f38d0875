/*
 * One stamp slot in the stamp collection grid. SetData fills in the icon, new mark, description
 * and count from a StampData. A zero count dims the icon and greys the gift button. SetPosByIndex
 * places the slot by its index in left and right two-by-two blocks. Clicking the gift button while
 * stamps are held hands the stamp to StampModel and opens StampGiftView.
 */
using Com.Data;
using UnityEngine;
using DORVOZA.Common;
using Com.Game.Behavior.Model;

public class StampItem : ItemView
{

    public StampData stampData;
    UITexture stampIcon;
    UISprite stampMark;
    UILabel stampName;
    UILabel stampDesc;
    GameObject goStampBg;
    GameObject goStampDesc;
    Button btnGift;
    public StampItem(GameObject go)
    {
        transform = GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);
        stampIcon = this.FindComponent<UITexture>("StampIcon");
        stampMark = this.FindComponent<UISprite>("StampMark");
        stampName = this.FindComponent<UILabel>("StampName");
        stampDesc = this.FindComponent<UILabel>("StampDesc");
        goStampBg = FindTransform("StampIconBg").gameObject;
        goStampDesc = FindTransform("StampDescBg").gameObject;
        btnGift = this.FindComponent<Button>("BtnGive");
        btnGift.onClick = OnClickGift;
    }

    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }
    void SetDefault(bool isDefault)
    {
        // A zero count sets the icon to 40% alpha and swaps the gift button to a grey sprite;
        // otherwise the icon is at full alpha with the normal sprite.
        if (isDefault)
        {
            stampIcon.alpha = 0.4f;
            btnGift.background.spriteName = "panel-fabiaoliuyan";
            btnGift.background.color = Color.gray;
        }
        else
        {
            stampIcon.alpha = 1.0f;
            btnGift.background.spriteName = "button-siliao";
            btnGift.background.color = Color.white;
        }
    }
    public void SetPosByIndex(int index)
    {
        // Indices pair into rows of two slots 190 apart: 0-1 top left, 2-3 bottom left, 4-5 top
        // right, 6 and above bottom right. Index 5 gives x 150+190 = 340, y 145.
        if (index < 2)
            transform.localPosition = new Vector2(-340 + 190 * (index % 2), 145);
        else if (index < 4)
            transform.localPosition = new Vector2(-340 + 190 * (index % 2), -84);
        else if (index < 6)
            transform.localPosition = new Vector2(150 + 190 * (index % 2), 145);
        else
            transform.localPosition = new Vector2(150 + 190 * (index % 2), -84);
        // Bottom-row slots (index%4 of 2 or 3, e.g. 2, 3, 6, 7) get raised depths for the icon,
        // the mark and both backgrounds.
        if (index % 4 >= 2)
        {
            stampIcon.depth = 9;
            stampMark.depth = 10;
            goStampBg.GetComponent<UISprite>().depth = 8;
            goStampDesc.GetComponent<UISprite>().depth = 8;
        }
    }

    public void SetDesc(bool isActive)
    {
        goStampDesc.SetActive(isActive);
    }

    public void SetData(StampData data)
    {
        stampData = data;
        if(AppStart.UseAssetbundle)
        {
            // With asset bundles the icon is set in a callback; otherwise it loads at once from
            // the resources path.
            AssetManager.Instance.LoadAsset<Texture>(stampData.picture, (tex) => { stampIcon.mainTexture = tex; });
        }
        else
        {
            var tem = (ResManager.Instance.Load(string.Format("AssetBundle/Image/stamp/{0}", data.picture), typeof(UnityEngine.Texture))) as Texture;
            stampIcon.mainTexture = tem;
        }
        stampMark.SetActive(data.isNew);
        stampDesc.text = data.desc;
        SetCount(data.count);
        SetActive(true);
    }
    public void SetCount(uint count)
    {
        // The count is written into stampData as well, which OnClickGift reads.
        stampData.count = count;

        // A count of 2 shows the name plus "X2"; 0 shows the name alone.
        if (count != 0)
            stampName.text = stampData.name + "X" + count;
        else
            stampName.text = stampData.name;
        SetDefault(count == 0);
    }
    public Button GetButton()
    {
        return goStampBg.GetComponent<Button>();
    }
    public void SetSelected(bool isSelected)
    {
        // Works as a toggle: a select request while the description is already visible hides it
        // instead.
        if (goStampDesc.activeInHierarchy && isSelected)
            isSelected = false;
        goStampDesc.SetActive(isSelected);
    }

    void OnClickGift(GameObject go)
    {
        // With none held, only a notice shows. Otherwise the description closes and the stamp
        // becomes currentGiftStamp, which StampGiftView reads when it opens.
        if (stampData.count == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240713), 2f);
        }
        else
        {
            SetDesc(false);
            Singleton<StampModel>.Instance.currentGiftStamp = stampData;
            Singleton<StampGiftView>.Instance.OpenView();
        }
    }
}
