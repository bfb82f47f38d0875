/*
 * Shows one decoration recipe row. Init binds the row's widgets and builds MAX_HOLE material
 * slots, and it must run before SetData, which fills the icon, description and compose count and
 * then lays out the materials. UpdateUse toggles the use button and the in-use mark by comparing
 * the row with DecorationModel.curFormula. Clicking the button composes the recipe at once, or,
 * while another recipe is current, first asks to get back its materials for a candy cost.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;

public class HwFormulaItem : ListItem<TDecorationRecipe>
{
    private List<HwMaterialItem> itemNeed = new List<HwMaterialItem>();

    private UISprite m_spHeadIcon;
    private UISprite m_spHwUnknow;
    private UISprite m_spHwUse;
    private UILabel m_lblDesc;
    private UILabel m_lblComposeTime;
    private Button m_btnUse;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        //挂接引用
        m_spHeadIcon = FindComponent<UISprite>("ImgHwIcon");
        m_spHwUnknow = FindComponent<UISprite>("ImgHwUnKnow");
        m_spHwUse = FindComponent<UISprite>("ImgHwUse");
        m_lblDesc = FindComponent<UILabel>("LblFormulaDes");
        m_lblComposeTime = FindComponent<UILabel>("LblFormulaTimes");
        m_btnUse = FindComponent<Button>("BtnUse");
        m_btnUse.onClick = ClickBtnUse;
        //初始化控件
        m_btnUse.label.text = TLanguage.GetContent((int)LangType.StringKey.StrID_240004);//动工

        //记录信息
        for (int i = 0; i < DecorationModel.MAX_HOLE; i++)
        {
            // Slots are found by the names GoNeedItem0 to GoNeedItem(MAX_HOLE-1), so the row
            // prefab needs one child for each index. Every slot starts hidden.
            HwMaterialItem hwItem = new HwMaterialItem(FindTransform("GoNeedItem" + i).gameObject);
            hwItem.SetActive(false);
            itemNeed.Add(hwItem);
        }
    }

    private void ClickBtnUse(GameObject go)
    {
        // 当前配方
        if (!DecorationModel.Instance.IsFormulaCanCompose(curData.id))
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)LangType.StringKey.StrID_240853), 2.0f);//条件不满足
            return;
        }

        // A curFormula above 0 means some recipe is already in use. Switching asks the player to
        // confirm first, and the dialog text shows td.getback_candy.
        if (DecorationModel.Instance.curFormula > 0)
        {
            TDecorationRecipe td = TData<TDecorationRecipe>.GetData(DecorationModel.Instance.curFormula);
            ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent((int)LangType.StringKey.StrID_240854, td.getback_candy), ConfirmBtnType.Ok,
                () =>
                {
                    // Candy is checked when the player confirms, not when the dialog opens, so
                    // spending candy in between is taken into account.
                    if (World.myInfo.candy < td.getback_candy)
                    {
                        // 金币不足，不能生产新纹章！
                        NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)LangType.StringKey.StrID_240855), 2.0f);
                        return;
                    }
                    // Both the current recipe id and this row's id are passed, and nothing is
                    // composed here directly.
                    DecorationControl.Instance.GetBackMaterials(td.id, curData.id);
                }, ConfirmBtnType.Cancel, null, true, "");
            return;
        }
        DecorationControl.Instance.ComposeFormula(curData.id);
    }

    public override void SetData(TDecorationRecipe data)
    {
        base.SetData(data);
        m_spHeadIcon.spriteName = TItems.GetImgNameByID(curData.decoration_id);
        m_lblDesc.text = TLanguage.GetContent(curData.description_id, TItems.GetNameByID(curData.decoration_id));

        //配方开启
        if (curData.nextrecipe_open_number == 0)
            m_lblComposeTime.text = "";
        else
            m_lblComposeTime.text = TLanguage.GetContent((int)LangType.StringKey.StrID_240856, DecorationModel.Instance.GetFormulaComposeTime(curData.id), curData.nextrecipe_open_number);

        // Materials depend on the model's state, so every SetData refreshes them, and
        // UpdateItemNum reads the curData used above.
        UpdateItemNum();
    }

    /// <summary>
    /// 更新配方需求材料
    /// </summary>
    public void UpdateItemNum()
    {
        // Holds the next free slot index. Both branches fill slots from 0, and the last loop hides
        // whatever is left.
        int hvaeCount = 0;
        if (DecorationModel.Instance.IsFormulaOpen(curData.id))
        {
            //配方已开启
            foreach (KeyValuePair<int, int> item in curData.material)
            {
                // The recipe may hold at most MAX_HOLE material entries, one per slot.
                itemNeed[hvaeCount].SetData(TData<TItems>.GetData(item.Key), MaterialsItemType.Formula);
                itemNeed[hvaeCount].UpdateNum(item.Value);
                itemNeed[hvaeCount].SetActive(true);
                hvaeCount++;
            }

            // For an open recipe, the use button's visibility is left to UpdateUse.
            UpdateUse();
            m_spHeadIcon.SetActive(true);
            m_spHwUnknow.SetActive(false);
        }
        else
        {
            //配方未开启
            int hwNeedCount = TDecorationRecipe.GetShowItemNumCount(curData.id);
            foreach (KeyValuePair<int, int> item in curData.show_recipe)
            {
                itemNeed[hvaeCount].SetData(TData<TItems>.GetData(item.Key), MaterialsItemType.Formula);
                itemNeed[hvaeCount].UpdateNum(item.Value);
                itemNeed[hvaeCount].SetActive(true);
                hvaeCount++;
            }

            // The number of placeholders is MAX_HOLE minus GetShowItemNumCount, not minus the
            // entries written above. So the slots add up to MAX_HOLE only when the two counts
            // agree. For example, with a count of 2 and two show_recipe entries, slots 0 and 1
            // show materials and the rest show placeholders.
            for (int i = 0; i < DecorationModel.MAX_HOLE - hwNeedCount; i++)
            {
                itemNeed[hvaeCount].ShowHide(MaterialsItemType.Formula);
                itemNeed[hvaeCount].SetActive(true);
                hvaeCount++;
            }

            m_btnUse.SetActive(false);
            m_spHeadIcon.SetActive(false);
            m_spHwUnknow.SetActive(true);
        }

        // After a locked layout that fills every slot, this loop does nothing.
        for (; hvaeCount < itemNeed.Count; hvaeCount++)
            itemNeed[hvaeCount].SetActive(false);
    }

    public void UpdateUse()
    {
        // UpdateUse returns at once when called before Init, while the button is still null.
        if (null == m_btnUse)
            return;

        // The button shows only for a recipe that is not in use and that can be composed. The mark
        // shows only on the row whose id equals curFormula.
        m_btnUse.SetActive(DecorationModel.Instance.curFormula != curData.id && DecorationModel.Instance.IsFormulaCanCompose(curData.id));
        m_spHwUse.SetActive(DecorationModel.Instance.curFormula == curData.id);
    }

}
