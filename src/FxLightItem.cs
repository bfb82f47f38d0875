/*
 * Wraps one cloned grid cell that shows a speed effect, light or wing, looked up by id in the
 * matching data table. SetData stores the id and tab type, fills the name and icon, then calls
 * UpdateStatus, which compares the id with the player's equipped value to choose between the use
 * button and the in-use marker. For entries whose randomFlag is 1 the id sent to the server and
 * the id treated as equipped are both 0, so ClickUse and UpdateStatus must agree on that mapping.
 */
using System;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class FxLightItem : ItemView
{
    private UITexture m_spIcon;

    private UILabel m_labTitle;

    private UILabel m_labUseStatus;

    private GameObject m_goStatus;

    private GameObject m_goNew;

    private GameObject m_goLimitImg;

    private GameObject m_goUse;

    private GameObject m_goGetTitle;

    private GameObject m_goTitleBg;

    private UILabel m_lblName;

    private Button m_btnUse;

    /// <summary>
    /// Id and tab type from the last SetData; both click handlers and UpdateStatus read them, so
    /// they are meaningful only after SetData has run.
    /// </summary>
    private int curId;

    private ChestSTabType curStype;

    /// <summary>
    /// Most recently requested icon name, kept so a slow async load for an earlier icon cannot
    /// overwrite a newer one.
    /// </summary>
    private string tmpIcon = "";

    /// <summary>
    /// Binds the wrapper to a cloned item and wires the whole cell to onClickItem and the inner use
    /// button to ClickUse.
    /// </summary>
    public FxLightItem(GameObject go)
    {
        Transform transform = (base.transform = go.transform);
        FillNameData(transform);
        m_spIcon = this.FindComponent<UITexture>("ImgIcon");
        m_labTitle = this.FindComponent<UILabel>("LblTitle");
        m_labUseStatus = this.FindComponent<UILabel>("LblUseStatus");
        m_goStatus = FindTransform("GoStatus").gameObject;
        m_lblName = this.FindComponent<UILabel>("LblName");
        m_goNew = FindTransform("ImgNew").gameObject;
        m_goLimitImg = FindTransform("ImgLimit").gameObject;
        m_goUse = base.transform.FindChild("BtnUse").gameObject;
        m_goGetTitle = FindTransform("GoGetTitle").gameObject;
        m_goTitleBg = FindTransform("ItemTitleBg").gameObject;
        base.transform.GetComponent<Button>().onClick = onClickItem;
        m_btnUse = this.FindComponent<Button>("BtnUse");
        m_btnUse.onClick = ClickUse;
        this.FindComponent<UILabel>("BollExBtnUseText").text = TLanguage.GetContent(240004);
        m_labUseStatus.text = TLanguage.GetContent(240005);
    }

    /// <summary>
    /// Opens the model preview for the entry, except for wing id 0, which has no wing data to show.
    /// </summary>
    private void onClickItem(GameObject go)
    {
        if (curStype != ChestSTabType.Wings || curId != 0)
        {
            Singleton<ChestModel>.Instance.OpenSnakeModelView(curId, curStype);
        }
    }

    /// <summary>
    /// Sends the equip request with a type code per tab: 2 for speed effects, 3 for lights and 5
    /// for wings. A speed effect or light with randomFlag 1 is sent as id 0 rather than its own id.
    /// </summary>
    private void ClickUse(GameObject go)
    {
        if (curStype == ChestSTabType.SpeedFx)
        {
            if (TData<TSpeedEffect>.GetData(curId).randomFlag == 1)
            {
                Singleton<ChestModel>.Instance.ReqUseSnakeModel(0, 2);
            }
            else
            {
                Singleton<ChestModel>.Instance.ReqUseSnakeModel(curId, 2);
            }
        }
        else if (curStype == ChestSTabType.Wings)
        {
            Singleton<ChestModel>.Instance.ReqUseSnakeModel(curId, 5);
        }
        else if (TData<TLight>.GetData(curId).randomFlag == 1)
        {
            Singleton<ChestModel>.Instance.ReqUseSnakeModel(0, 3);
        }
        else
        {
            Singleton<ChestModel>.Instance.ReqUseSnakeModel(curId, 3);
        }
    }

    public void SetData(int id, ChestSTabType stype)
    {
        if (!(m_lblName == null))
        {
            curId = id;
            curStype = stype;
            switch (curStype)
            {
                case ChestSTabType.SpeedFx:
                    {
                        TSpeedEffect data = TData<TSpeedEffect>.GetData(id);
                        m_lblName.text = data.name;
                        SetIconTex(data.image);
                        break;
                    }
                case ChestSTabType.Wings:
                    // Wing id 0 has no table entry, so it gets fixed text 241191 and the icon
                    // head1.png.
                    if (id == 0)
                    {
                        m_lblName.text = TLanguage.GetContent(241191);
                        SetIconTex("head1.png");
                    }
                    else
                    {
                        TWings wingsData = TData<TWings>.GetData(id);
                        m_lblName.text = wingsData.name;
                        SetIconTex(wingsData.image);
                    }
                    break;
                default:
                    {
                        TLight lightData = TData<TLight>.GetData(id);
                        m_lblName.text = lightData.name;
                        SetIconTex(lightData.bigImage);
                        break;
                    }
            }
            UpdateStatus();
        }
    }

    /// <summary>
    /// The icon is hidden until a texture is assigned. With asset bundles it loads asynchronously;
    /// otherwise it is loaded at once from the head image folder.
    /// </summary>
    public void SetIconTex(string icon)
    {
        NGUITools.SetActive(m_spIcon, false);
        tmpIcon = icon;
        if (AppStart.UseAssetbundle)
        {
            LoadAssetFinish<Texture> onLoaded = delegate(Texture tex)
            {
                // Strips the last four characters (the extension) before comparing: a request for
                // head1.png is applied only if the loaded texture is named head1 and still matches
                // the latest request.
                if (!(m_spIcon == null) && tmpIcon.Substring(0, tmpIcon.Length - 4) == ((UnityEngine.Object)tex).name)
                {
                    m_spIcon.mainTexture = tex;
                    NGUITools.SetActive(m_spIcon, true);
                }
            };
            AssetManager.Instance.LoadAsset(icon, onLoaded, null, false, true);
        }
        else
        {
            Texture mainTexture = ResManager.Instance.Load($"AssetBundle/Image/head/{icon}", typeof(Texture)) as Texture;
            m_spIcon.mainTexture = mainTexture;
            NGUITools.SetActive(m_spIcon, true);
        }
    }

    /// <summary>
    /// Shows either the use button or the in-use marker, never both; the limit image is always
    /// hidden here.
    /// </summary>
    public void UpdateStatus()
    {
        if (!(m_goLimitImg == null))
        {
            m_goLimitImg.SetActive(false);
            switch (curStype)
            {
                case ChestSTabType.SpeedFx:
                    // A random entry counts as equipped when the player's value is 0, matching
                    // ClickUse sending id 0; for example a random speed effect shows in use while
                    // speedFx is 0.
                    if (TData<TSpeedEffect>.GetData(curId).randomFlag == 1)
                    {
                        m_btnUse.SetActive(World.myInfo.speedFx != 0);
                        m_goStatus.SetActive(World.myInfo.speedFx == 0);
                    }
                    else
                    {
                        m_btnUse.SetActive(World.myInfo.speedFx != curId);
                        m_goStatus.SetActive(World.myInfo.speedFx == curId);
                    }
                    break;
                case ChestSTabType.Wings:
                    m_btnUse.SetActive(World.myInfo.wing != curId);
                    m_goStatus.SetActive(World.myInfo.wing == curId);
                    break;
                default:
                    if (TData<TLight>.GetData(curId).randomFlag == 1)
                    {
                        m_btnUse.SetActive(World.myInfo.deadLight != 0);
                        m_goStatus.SetActive(World.myInfo.deadLight == 0);
                    }
                    else
                    {
                        m_btnUse.SetActive(World.myInfo.deadLight != curId);
                        m_goStatus.SetActive(World.myInfo.deadLight == curId);
                    }
                    break;
            }
        }
    }
}
