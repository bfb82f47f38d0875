/*
 * A popup for a treasure picture. ShowView stores a TreasureInfoData and opens the view. After
 * opening, the title, picture and level text are filled from the TTreasure entry for that id, and
 * the OK button closes the view.
 */
using UnityEngine;
using Com.Data;

public class TreasureGotView : BaseView<TreasureGotView>
{
    public override string prefabName
    {
        get
        {
            return "TreasureGotView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isNeedShowBg
    {
        get
        {
            return false;
        }
    }

    public override bool isHideFxWhenOpen
    {
        get
        {
            return true;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUI;
        }
    }

    private TreasureInfoData m_data = null;

    private UILabel lblTitle;
    private UITexture texItemFg;
    private UILabel lblItemName;
    private Button btnOk;

    protected override void Init()
    {
        lblTitle = this.FindComponent<UILabel>("LblTitle");
        texItemFg = this.FindComponent<UITexture>("ItemFg");
        lblItemName = this.FindComponent<UILabel>("ItemName");
        btnOk = this.FindComponent<Button>("BtnOK");

        btnOk.onClick = ClickBtnOk;
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        // Opening without ShowView, or after Destory has cleared the data, logs an error and
        // closes at once.
        if (m_data == null)
        {
            OutLog.Error(null, "Got Error Treasure!");
            CloseView();
            return;
        }

        TTreasure ttreasure = TData<TTreasure>.GetData(m_data.id);

        lblTitle.text = TLanguage.GetContent(240901, ttreasure.name);
        // With asset bundles the texture is set in a callback once it loads. Otherwise it is
        // loaded at once from the treasure image folder by its name.
        if (AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAsset<Texture>(ttreasure.img_name, (tex)=> {
                texItemFg.mainTexture = tex;
            });
        }
        else
        {
            Texture t = ResManager.Instance.Load(string.Format("AssetBundle/Image/treasure/{0}", ttreasure.img_name), typeof(Texture)) as Texture;
            texItemFg.mainTexture = t;
        }
        lblItemName.text = TLanguage.GetContent(240902, ttreasure.map_level);
    }

    public override void Destory()
    {
        base.Destory();

        // Clearing the data here means the next open needs a fresh ShowView call.
        m_data = null;
    }

    /// <summary>
    /// The data must be set before OpenView, because HanderAfterOpenView reads it.
    /// </summary>
    public void ShowView(TreasureInfoData data)
    {
        m_data = data;
        OpenView();
    }

    void ClickBtnOk(GameObject go)
    {
        CloseView();
    }
}
