/*
 * Keeps the client state for combining materials into a decoration: five holes keyed 1 to MAX_HOLE
 * holding item ids (0 for empty), a bag of item id to count, the opened formula ids and
 * per-formula compose counts. The player drops materials into holes through SelectMaterials; when
 * the last hole fills, the hole counts are matched against the recipe table and a match is sent to
 * DecorationControl. The handlers in the server region then apply results: they set curFormula,
 * refill the holes from the recipe, and refresh DecorationView. Bag updates trim holes whose items
 * are no longer owned, and both sell paths hold back counts that formulas still need.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

/// <summary>
/// 宠物婚礼饰品合成系统
/// </summary>
public class DecorationModel : BaseModel<DecorationModel>
{
    //选中的格子信息,key格子，value道具ID
    private Dictionary<int, int> materialsSelect;

    /// <summary>
    /// Id of the formula currently combined in the holes; 0 means none. While it is above 0 the
    /// holes are locked to that recipe: DeleteMaterialsHole offers to return the whole set, and
    /// UpdateHoleAfterSell leaves the holes alone.
    /// </summary>
    public int curFormula = 0;

    public List<int> formulaList;//已消费开放的配方id

    public Dictionary<int, int> formulaOpenTimes;//配方合成次数

    /// <summary>
    /// The item that BuyMaterials, SellMaterials and SellMaterialsDone act on; OpenItemBuyAndSell
    /// sets it.
    /// </summary>
    public int curbuyAndSellItem = 0;

    /// <summary>
    /// Hole count; holes are keyed 1 to MAX_HOLE, and DecorationView builds the same number of hole
    /// widgets from it.
    /// </summary>
    public static int MAX_HOLE = 5;
    //素材背包
    private Dictionary<int, int> materialsBag;

    /// <summary>
    /// Batch built by SellMaterialsByLevel, mapping item id to the count to sell; the single-item
    /// path builds its own dictionary instead.
    /// </summary>
    public Dictionary<int, int> sellItem;

    public bool haveNewFormula = false;

    /// <summary>
    /// Set to true by the single-item sell and to false once a level batch is prepared, so it
    /// records which kind of sell was last set up.
    /// </summary>
    public bool isSellOne = true;

    public DecorationModel()
        : base()
    {
        // Every key from 1 to MAX_HOLE exists from the start with value 0, so the loops that index
        // holes by 1..MAX_HOLE never meet a missing key.
        materialsSelect = new Dictionary<int, int>();
        for (int i = 0; i < MAX_HOLE; i++)
        {
            materialsSelect.Add(i + 1, 0);
        }
        materialsBag = new Dictionary<int, int>();
        formulaList = new List<int>();
        formulaOpenTimes = new Dictionary<int, int>();
        sellItem = new Dictionary<int, int>();
    }

    /// <summary>
    /// Puts itemId into the lowest empty hole. It does nothing when no hole is empty, or when the
    /// holes already hold as many of this item as the bag owns; for example, owning 2 with 2
    /// already selected ignores the click.
    /// </summary>
    public void SelectMaterials(int itemId)
    {
        if (!IsHaveEmptyHole())
            return;
        if (GetSelectMaterialNum(itemId) >= GetItemNum(itemId))
            return;
        int emptyIndex = GetEmptyHoleIndex();
        materialsSelect[emptyIndex] = itemId;
        Singleton<DecorationView>.Instance.UpdateHole();
        // The check is repeated after placing the item, so matching runs only on the pick that
        // fills the last hole. On no match the holes stay filled and only the fail message and
        // effect are shown.
        if (!IsHaveEmptyHole())//已经选满
        {
            int formula = TDecorationRecipe.GetCanComposeFormula(GetSelectMaterialsNum());
            OutLog.Debug(this, "compose formula: " + formula);
            if (formula > 0)
                Singleton<DecorationControl>.Instance.ComposeFormula(formula);
            else
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240867), 2f);
                Singleton<DecorationView>.Instance.ShowFailFx();
            }  
        }
    }

    public void DeleteMaterialsHole(int hole)
    {
        // After a compose a single hole cannot be cleared: the confirm text shows the recipe's
        // getback_candy, and OK asks DecorationControl to return the whole formula.
        if (curFormula > 0)//合成过配方，退回整套
        {
            Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240875, TData<TDecorationRecipe>.GetData(curFormula).getback_candy), ConfirmBtnType.OK,
                () =>
                {
                    Singleton<DecorationControl>.Instance.GetBackMaterials(curFormula, 0);
                },
                ConfirmBtnType.Cancel, null, true);
        }
        else
        {
            materialsSelect[hole] = 0;
            Singleton<DecorationView>.Instance.UpdateHole();
        }
    }
    #region server handle
    /// <summary>
    /// Full resync from the server: formulaList keeps only entries with flag 1, while
    /// formulaOpenTimes records every entry's open_num.
    /// </summary>
    public void DecorationInfoHandle(Com.Net.RequestDecorationMsg_3300 msg)
    {
        UpdateStone(msg.sc_stone);
        curFormula = (int)msg.sc_last_formula;
        formulaList.Clear();
        formulaOpenTimes.Clear();
        for (int i = 0; i < msg.sc_formulas.Count; i++)
        {
            if (msg.sc_formulas[i].flag == 1)
                formulaList.Add((int)msg.sc_formulas[i].formula_id);
            formulaOpenTimes.Add((int)msg.sc_formulas[i].formula_id, (int)msg.sc_formulas[i].open_num);
        }
        UpdateMaterialsBagData(msg.sc_material);
        // When the server reports a last composed formula, the holes are rebuilt from that recipe
        // rather than left from the earlier local state.
        if (curFormula > 0)
            UpdateHoleByFormula(curFormula);
        Singleton<DecorationView>.Instance.UpdateView();
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 合成配方处理
    /// </summary>
    /// <param name="formula"></param>
    public void ComposeFormulaHandle(int formula)
    {
        // formulaList is checked first so that one formula id is not listed twice when it is
        // composed again.
        curFormula = formula;
        if (!formulaList.Contains(formula))
            formulaList.Add(formula);
        Singleton<DecorationView>.Instance.UpdateFormulaView();
        Singleton<DecorationView>.Instance.UpdateFormulaUse();
        UpdateHoleByFormula(formula);
        Singleton<DecorationView>.Instance.ShowSuccessFx();
    }

    public void GetBackMaterialsHandle()
    {
        // curFormula is cleared before ResetHole so the emptied holes can be filled by hand again.
        curFormula = 0;
        Singleton<DecorationView>.Instance.UpdateFormulaView();
        ResetHole();
    }
    #endregion
    /// <summary>
    /// 合成后，固定克隆创造的格子内容置位
    /// </summary>
    public void UpdateHoleByFormula(int formula)
    {
        // Fills holes in order from hole 1 with each recipe entry repeated by its count: a recipe
        // {A:2, B:3} gives A in holes 1–2 and B in holes 3–5. Holes past the recipe's total keep
        // their earlier values.
        TDecorationRecipe data = TData<TDecorationRecipe>.GetData(formula);
        int hole = 1;
        foreach (var item in data.material)//item.Key：素材colorid，item.Value：格子数
        {
            for (int i = 0; i < item.Value; i++)
            {
                materialsSelect[hole] = item.Key;
                hole++;
            }
        }
        Singleton<DecorationView>.Instance.UpdateHole();
    }

    //删除格子所选的已失效材料
    public void UpdateHoleAfterSell()
    {
        // Holes that hold a composed recipe are not trimmed.
        if (curFormula > 0)
            return;
        // Works on a separate count snapshot. For example, an item selected 3 times with 1 now
        // owned clears 2 holes that hold it, taken in key order over a copied key list.
        Dictionary<int, int> selectItems = GetSelectMaterialsNum();
        foreach (var itemId in selectItems)//itemId.Key是已选中的道具ID,itemId.value是选中数量
        {
            int num = GetItemNum(itemId.Key);
            if (itemId.Value > num)//当前持有该素材数量少于所选数量
            {
                int delNum = 0;
                List<int> holeKeys = new List<int>(materialsSelect.Keys);
                foreach (var key in holeKeys)
                {
                    if (materialsSelect[key] == itemId.Key)
                    {
                        materialsSelect[key] = 0;
                        delNum++;//删除格子里不足的素材数量
                        if (delNum >= (itemId.Value - num))//已删除足够的数量,跳出循环
                        {
                            break;
                        }
                    }
                }
            }
        }
        Singleton<DecorationView>.Instance.UpdateHole();
    }

    /// <summary>
    /// Rebuilds all MAX_HOLE keys at 0 and redraws the holes, as the constructor does.
    /// </summary>
    public void ResetHole()
    {
        materialsSelect.Clear();
        for (int i = 0; i < MAX_HOLE; i++)
        {
            materialsSelect.Add(i + 1, 0);
        }
        Singleton<DecorationView>.Instance.UpdateHole();
    }

    /// <summary>
    /// 显示配方红点
    /// </summary>
    /// <param name="isShow"></param>
    public void UpdateMark(bool isShow)
    {
        // Stores the flag, then lets ChestModel recompute its own mark and, if ChestView is open,
        // redraws the tab mark.
        haveNewFormula = isShow;
        Singleton<ChestModel>.Instance.CheckIsShowMark();
        if (Singleton<ChestView>.Instance.isOpened)
            Singleton<ChestView>.Instance.UpdateTabMark();
    }

    public bool IsHaveEmptyHole()
    {
        bool isEmpty = false;
        for (int i = 1; i <= MAX_HOLE; i++)
        {
            if (materialsSelect[i] == 0)
            {
                isEmpty = true;
                break;
            }
        }
        return isEmpty;
    }

    public int GetEmptyHoleIndex()
    {
        // Returns the lowest empty hole, or 1 when none is empty, so callers check IsHaveEmptyHole
        // first, as SelectMaterials does.
        int emptyIndex = 1;
        for (int i = 1; i <= MAX_HOLE; i++)
        {
            if (materialsSelect[i] == 0)
            {
                emptyIndex = i;
                break;
            }
        }
        return emptyIndex;
    }

    public int GetHoleMaterialByIndex(int index)
    {
        // Returns 0, the empty value, for an index that is not a hole key.
        int material = 0;
        if (materialsSelect.ContainsKey(index))
            material = materialsSelect[index];
        return material;
    }

    public Dictionary<int, int> GetSelectMaterialsNum()
    {
        // Counts hole contents per item, skipping empties: holes [7,7,9,0,0] give {7:2, 9:1}. This
        // is the shape TDecorationRecipe.GetCanComposeFormula receives.
        Dictionary<int, int> selectNum = new Dictionary<int, int>();
        for (int i = 1; i <= MAX_HOLE; i++)
        {
            int value = materialsSelect[i];
            if (value > 0)
            {
                if (selectNum.ContainsKey(value))
                    selectNum[value] += 1;
                else
                    selectNum.Add(value, 1);
            }
        }
        return selectNum;
    }

    /// <summary>
    /// 获取已选中某素材数量
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public int GetSelectMaterialNum(int itemId)
    {
        // Passing 0 counts the empty holes.
        int num = 0;
        foreach (var selectedItem in materialsSelect)
        {
            if (selectedItem.Value == itemId)
                num++;
        }
        return num;
    }

    /// <summary>
    /// 是否已开启该配方
    /// </summary>
    /// <param name="formula"></param>
    /// <returns></returns>
    public bool IsFormulaOpen(int formula)
    {
        if (formulaList.Contains(formula))
            return true;
        return false;
    }

    public int GetFormulaComposeTime(int formula)
    {
        // Formulas missing from the last server info report 0.
        int time = 0;
        if (formulaOpenTimes.ContainsKey(formula))
            time = formulaOpenTimes[formula];
        return time;
    }

    public bool IsFormulaCanCompose(int formula)
    {
        // Checks only bag counts against every recipe entry, not what is in the holes; a recipe
        // with no material entries counts as composable.
        TDecorationRecipe formulaData = TData<TDecorationRecipe>.GetData(formula);
        bool isCanCompose = true;
        foreach (var item in formulaData.material)
        {
            if (GetItemNum(item.Key) >= item.Value)
                continue;
            else
                isCanCompose = false;
        }
        return isCanCompose;
    }

    #region 素材背包
    public static string GetRomaNumber(int num)
    {
        // Maps 1 to 10 to Roman numerals; any other number returns "I".
        string rom = "I";
        switch (num)
        {
            case 1:
                rom = "I";
                break;
            case 2:
                rom = "II";
                break;
            case 3:
                rom = "III";
                break;
            case 4:
                rom = "IV";
                break;
            case 5:
                rom = "V";
                break;
            case 6:
                rom = "VI";
                break;
            case 7:
                rom = "VII";
                break;
            case 8:
                rom = "VIII";
                break;
            case 9:
                rom = "IX";
                break;
            case 10:
                rom = "X";
                break;
            default:
                break;
        }
        return rom;
    }

    public void UpdateMaterialsBagData(List<Com.Net.PItemInfo> list)
    {
        // Merges changes into the bag: a count of 0 removes a known item, other counts overwrite
        // it, and unknown ids are added with the count given.
        for (int i = 0; i < list.Count; i++)
        {
            if (materialsBag.ContainsKey((int)list[i].item_id))
            {
                if (list[i].num != 0)
                    materialsBag[(int)list[i].item_id] = (int)list[i].num;
                else
                    materialsBag.Remove((int)list[i].item_id);
            }
            else//添加素材
            {
                materialsBag.Add((int)list[i].item_id, (int)list[i].num);
            }
        }
        Singleton<DecorationView>.Instance.UpdateMaterialsList();
        Singleton<DecorationView>.Instance.UpdateFormulaItemNum();
        UpdateBuyAndSellView();
        // Runs after the bag has changed, so holes that select more of an item than is now owned
        // get cleared.
        UpdateHoleAfterSell();
        if (Singleton<DecorationBagView>.Instance.isOpened)
            Singleton<DecorationBagView>.Instance.UpdateMaterialsList();
    }

    public void UpdateStone(uint stoneNum)
    {
        // Writes into the shared player info, which BuyMaterials then reads for its price check.
        World.myInfo.stone = stoneNum;
        if (Singleton<DecorationBagView>.Instance.isOpened)
            Singleton<DecorationBagView>.Instance.UpdateStoneView();
    }

    public void OpenItemBuyAndSell(int itemId)
    {
        curbuyAndSellItem = itemId;
        Singleton<MaterialExchange>.Instance.OpenView();
    }

    public void UpdateBuyAndSellView()
    {
        if (Singleton<MaterialExchange>.Instance.isOpened)
            Singleton<MaterialExchange>.Instance.UpdateBuyAndSellView(curbuyAndSellItem);
    }

    public void BuyMaterials()
    {
        // Compares stone against buyPrice locally before asking DecorationControl to buy one unit;
        // the buy itself is left to that call.
        TItems material = TData<TItems>.GetData(curbuyAndSellItem);
        if (World.myInfo.stone < material.buyPrice)//光玉数不足
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240866), 2f);
        }
        else
        {
            Singleton<DecorationControl>.Instance.BuyMaterials(curbuyAndSellItem, 1);
        }
    }

    public void SellMaterials()
    {
        // Sells one unit. If the owned count is at or below what all formulas need together,
        // selling is blocked when the current recipe needs at least the owned count, and otherwise
        // asks for confirmation. For example, with 5 needed in total and 2 needed by the current
        // recipe, owning 3 confirms and owning 2 blocks. Above the total it sells at once.
        if (GetItemNum(curbuyAndSellItem) == 0)
            return;
        Dictionary<int, int> needItems = GetAllFormulaNeedItems();
        if (needItems.ContainsKey(curbuyAndSellItem))
        {
            if (GetItemNum(curbuyAndSellItem) <= needItems[curbuyAndSellItem])
            {
                if (curFormula > 0 && TData<TDecorationRecipe>.GetData(curFormula).material.ContainsKey(curbuyAndSellItem) && GetItemNum(curbuyAndSellItem) <= TData<TDecorationRecipe>.GetData(curFormula).material[curbuyAndSellItem])
                {
                    Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240871), 2f);
                    return;
                }
                Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240869), ConfirmBtnType.OK,
                    () =>
                    {
                        SellMaterialsDone();
                    },
                    ConfirmBtnType.Cancel, null, true);
            }
            else
            {
                SellMaterialsDone();
            }
        }
        else
            SellMaterialsDone();
    }

    public void SellMaterialsDone()
    {
        // Always a one-entry request for a single unit of curbuyAndSellItem.
        Dictionary<int, int> sellItem = new Dictionary<int, int>();
        sellItem.Add(curbuyAndSellItem, 1);
        isSellOne = true;
        Singleton<DecorationControl>.Instance.SellMaterials(sellItem);
    }

    public void SellMaterialsByLevel(int level)
    {
        // For each bag item at or below the level, only the surplus over what formulas need is
        // queued: owning 10 with 4 needed queues 6, and owning 4 or fewer queues nothing. No sell
        // request is sent here; the batch and its total price go to DecorationBagView.
        Dictionary<int, int> needItems = GetAllFormulaNeedItems();
        sellItem.Clear();
        string item = "";
        int sellNum = 0;
        foreach (var material in materialsBag)
        {
            int itemId = material.Key;
            int itemNum = material.Value;
            if (TData<TItems>.GetData(itemId).level > level)
                continue;
            if (needItems.ContainsKey(itemId))
            {
                if (needItems[itemId] >= itemNum)
                    continue;
                else
                    itemNum = itemNum - needItems[itemId];
            }
            item+="id:" + itemId +",num:"+ itemNum+ "; ";
            sellItem.Add(itemId, itemNum);
            // Total payout is the sum of sellPrice times count for every queued item.
            sellNum += TData<TItems>.GetData(itemId).sellPrice * itemNum;
        }
        OutLog.Important("sell :"+item);
        if (sellItem.Count > 0)
        {
            isSellOne = false;
            Singleton<DecorationBagView>.Instance.UpdateSellAllView(level, sellNum);
        }
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240870), 2f);//当前该等级素材不足
    }

    public int GetItemNum(int itemId)
    {
        // Items not in the bag count as 0.
        int num = 0;
        if (materialsBag.ContainsKey(itemId))
            num = materialsBag[itemId];
        return num;
    }

    /// <summary>
    /// 获取所有背包素材,按等级排序降序
    /// </summary>
    /// <returns></returns>
    public List<TItems> GetBagMaterials()
    {
        // Sorts bag items by level from high to low, then by id from high to low.
        List<TItems> data = new List<TItems>();
        foreach (var item in materialsBag)
        {
            data.Add(TData<TItems>.GetData(item.Key));
        }
        data.Sort((TItems a, TItems b) =>
        {
            if (a.level > b.level)
                return -1;
            else if (a.level < b.level)
                return 1;
            else
            {
                if (a.id > b.id)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        });
        return data;
    }

    public Dictionary<int, int> GetAllFormulaNeedItems()
    {
        // Adds up, over every recipe, material for opened formulas and show_recipe for the others.
        // The same item in several recipes accumulates, so two recipes each needing 2 give 4.
        Dictionary<int, int> formulaNeedItems = new Dictionary<int, int>();
        List<TDecorationRecipe> allFormulas = TDecorationRecipe.GetAll();
        for (int i = 0; i < allFormulas.Count; i++)
        {
            TDecorationRecipe formula = allFormulas[i];
            if (formulaList.Contains(formula.id))//开启的配方
            {
                foreach (var item in formula.material)
                {
                    var mt = item;
                    if (formulaNeedItems.ContainsKey(mt.Key))
                        formulaNeedItems[mt.Key] += mt.Value;
                    else
                        formulaNeedItems.Add(mt.Key, mt.Value);
                }
            }
            else//未开启
            {
                foreach (var item in formula.show_recipe)
                {
                    var mt = item;
                    if (formulaNeedItems.ContainsKey(mt.Key))
                        formulaNeedItems[mt.Key] += mt.Value;
                    else
                        formulaNeedItems.Add(mt.Key, mt.Value);
                }
            }
        }
        return formulaNeedItems;
    }
    #endregion
}
