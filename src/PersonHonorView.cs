/*
 * Lists the shown player's season honors in a three-column grid of PersonHonorItem entries inside
 * a scroll view. Init hides the HonorItem template. HanderAfterOpenView sets the ID label and
 * calls UpdateHonorList, which is also public for refreshes while the view is open. Item objects
 * are created only when the list grows, then reused or hidden, and itemList holds them in display
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class PersonHonorView : BaseView<PersonHonorView> 
{
    private const int COL_NUM = 3;
    private const int ITEM_WIDTH = 300;
    private const int ITEM_HEIGHT = 370;
    private UILabel m_lblMyPid;
    private GameObject m_goEmpty;

    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private List<PersonHonorItem> itemList = new List<PersonHonorItem>();

	//-----------------------------------------------------//
	public override string prefabName { get { return "PersonHonorView"; } }
	public override bool isFullUI { get { return false; } }
	public override bool isNeedShowBg { get { return false; } }
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }
	
	//-----------------------------------------------------//
	protected override void Init() 
	{
		m_lblMyPid = FindComponent<UILabel>("LbMyId");
		itemParent = FindTransform("HonorListRoot");
		scrollView = FindComponent<UIScrollView>("HonorList");
		itemClone = FindTransform("HonorItem").gameObject;
		itemClone.SetActive(false);
        m_goEmpty = FindTransform("GoEmpty").gameObject;

        FindComponent<UILabel>("HonorEmpty").text =  TLanguage.GetContent(240204);
	}
	
	public override void Destory()
	{
        base.Destory();
        itemList.Clear();
	}
	
	protected override void HanderAfterOpenView()
	{
        base.HanderAfterOpenView();

        m_lblMyPid.text = TLanguage.GetContent(240060, (object)Singleton<PersonCenterModule>.Instance.curPcPid);
        UpdateHonorList();
	}

    public void UpdateHonorList()
    {
        // Outside the open, loaded state the widgets may not exist, so the call is ignored.
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;

        List<Com.Net.PSeasonInfo> seasonList = Singleton<PersonCenterModule>.Instance.GetGameSeasonInfo();
        int nItemCount = seasonList.Count;

        for(int i = 0; i < nItemCount; i++)
        {
            if(i >= itemList.Count)
            {
                // Position comes from the index: row is the horizontal slot and col the vertical
                // one, so item 4 lands at x 300, y -370.
                int row = i % COL_NUM;
                int col = i / COL_NUM;

                GameObject item = GameObject.Instantiate(itemClone) as GameObject;
                item.SetActive(true);
                item.transform.parent = itemParent;
                item.transform.localPosition = new Vector3(ITEM_WIDTH * row, -ITEM_HEIGHT * col, 0f);
                item.transform.localScale = Vector3.one;
                // The new entry joins itemList, so index i stays aligned with seasonList[i].
                PersonHonorItem pcitem = item.AddComponent<PersonHonorItem>();
                itemList.Add(pcitem);
            }

            PersonHonorItem ite = itemList[i];
            ite.SetActive(true);
            ite.SetData(seasonList[i]);
        }

        // Items beyond the current season count stay alive but hidden, ready for a longer list
        // later.
        for(int i = nItemCount; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }

        // The scroll view is refreshed after all positions change, then moved back to its start.
        scrollView.UpdatePosition();
        scrollView.ResetPosition();

        if (nItemCount > 0) m_goEmpty.SetActive(false);
        else m_goEmpty.SetActive(true);
        
    }
}
