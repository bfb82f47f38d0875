/*
 * Keeps the player's stamp collection and draws it as a paged album. StampModel holds the owned
 * stamps, the received gifts and the exchangeable ids. It forwards each request (stamp list, gift
 * acknowledgement, giving, exchange) to StampControl, and opens WaitingView first for the list and
 * exchange calls. StampData merges a stamp's static TStamp row with the count the server reports.
 * ChangeStamp edits the owned dictionary and redraws StampView and StampGiftView.
 * StampView.UpdateView fills the current page from the full table, then overlays the owned
 * entries, so every slot on the page shows its stamp, with a count where the stamp is owned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Game.Data;
using Com.Net;
using Com.Data;
using Com.Game;
using Com.Game.Behavior.View;
using DORVOZA.Common;

namespace Com.Game.Behavior
{
    namespace Model
    {
        //单个邮票的数据
        public class StampData
        {
            /// <summary>
            /// Backing fields for the properties below; count stays 0 and isNew stays false unless
            /// something sets them.
            /// </summary>
            private uint m_uiID;
            private uint m_uiCount;
            private uint m_uiPage;
            private uint m_uiIndex;
            private string m_strName;
            private string m_strDesc;
            private string m_strPicture;
            private string m_strUrl;
            private string m_strSpriteName;
            private bool m_bIsNew;

            public uint id { get { return m_uiID; } set { m_uiID = value; } } //邮票id
            public uint count { get { return m_uiCount; } set { m_uiCount = value; } } //数量
            public uint page { get { return m_uiPage; } set { m_uiPage = value; } } //页码
            public uint index { get { return m_uiIndex; } set { m_uiIndex = value; } } //页码内下标
            public string name { get { return m_strName; } set { m_strName = value; } } //邮票名
            public string desc { get { return m_strDesc; } set { m_strDesc = value; } } //描述
            public string picture { get { return m_strPicture; } set { m_strPicture = value; } } //邮票的大图
            public string url { get { return m_strUrl; } set { m_strUrl = value; } } //跳转
            public string spriteName { get { return m_strSpriteName; } set { m_strSpriteName = value; } } //图集内名称
            public bool isNew { get { return m_bIsNew; } set { m_bIsNew = value; } } //是否是新获得

            public StampData() { }

            /// <summary>
            /// 根据邮票表构造
            /// 只有id，name，desc显示，另外两个属性默认为0
            /// </summary>
            /// <param name="info"></param>
            public StampData(TStamp info)
            {
                // Built from the table row alone: count is never set here, so it stays 0, and
                // isNew stays false.
                id      = (uint)info.id;
                name    = info.name;
                desc    = info.desc;
                page    = (uint)info.page;
                index   = (uint)info.index;
                picture = info.piture;
                url     = info.url;
                spriteName = info.spriteName;
            }

            /// <summary>
            /// Takes id and count from the server record and every other field from the TStamp row
            /// found by that id.
            /// </summary>
            public StampData(PStampInfo info)
            {
                TStamp data = TStamp.GetData((int)info.stamp_id);
                id      = info.stamp_id;
                count   = info.stamp_cnt;
                page    = (uint)data.page;
                index   = (uint)data.index;
                name    = data.name;
                desc    = data.desc;
                picture = data.piture;
                url = data.url;
                spriteName = data.spriteName;
            }
        }

        /// <summary>
        /// One received gift as the server reports it: the sender's id, name and gender, their
        /// message, and which stamp and how many.
        /// </summary>
        public class StampGainData
        {
            private ulong  m_ulPid;
            private string m_strName;
            private byte   m_byGender;
            private string m_strContent;
            private uint   m_uiStampID;
            private uint   m_uiCount;

            public ulong pid { get { return m_ulPid; } set { m_ulPid = value; } } //角色id
            public string name { get { return m_strName; } set { m_strName = value; } } //名称
            public byte gender { get { return m_byGender; } set { m_byGender = value; } } //性别
            public string content { get { return m_strContent; } set { m_strContent = value; } } //提示内容
            public uint stampID { get { return m_uiStampID; } set { m_uiStampID = value; } } //邮票id
            public uint count { get { return m_uiCount; } set { m_uiCount = value; } } //数量

            public StampGainData(PGainStampInfo info)
            {
                pid = info.giving_id;
                name = info.giving_name;
                gender = info.giving_gender;
                content = info.giving_content;
                stampID = info.giving_stamp_id;
                count = info.giving_stamp_cnt;
            }
        }

        /// <summary>
        /// Shared state for the stamp screens; the views read stamps and gainStamps directly and
        /// call back into it.
        /// </summary>
        public class StampModel : BaseModel<StampModel>
        {
            // 记录邮票信息
            // key:邮票id
            // 只储存玩家拥有的邮票列表，获取邮票初始信息请使用 Com.Data.TStamp.GetAllStamps();
            public Dictionary<uint, StampData> stamps = new Dictionary<uint, StampData>();
            // 被赠送的列表
            public Dictionary<uint, StampGainData> gainStamps = new Dictionary<uint, StampGainData>();
            // 可兑换的邮票列表 - T表ID
            public List<uint> exchangeStamps = new List<uint>();
            // 赠送邮票界面 - 选择的邮票
            public StampData currentGiftStamp = null;

            /// <summary>
            /// Slot count per page; StampView builds exactly this many StampItem slots, and
            /// GetTotalPage divides the table size by it.
            /// </summary>
            public static int stampCountPerPage = 8; // 每页邮票数量

            /// <summary>
            /// 获取所有邮票id和分页
            /// </summary>
            public Dictionary<uint, StampData> GetAllStamps()
            {
                Dictionary<uint, StampData> stampList = new Dictionary<uint, StampData>();
                
                // The empty dictionary is replaced by the table's full set, which carries no owned
                // counts; owned data lives in stamps.
                stampList = TStamp.GetAllStamps();

                return stampList;
            }

            /// <summary>
            /// 获取-我的邮票(Start) 
            /// </summary>
            public void GetStampList()
            {
                // The waiting view opens before request 2500 goes out.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<StampControl>.Instance.Send2500_GetStampList();
            }

            /// <summary>
            /// 检查被赠送的邮票
            /// </summary>
            public void CheckGainStamps()
            {
                // Gifts are shown only while the album is open and at least one gift is pending;
                // otherwise they stay in gainStamps for a later check.
                if (gainStamps.Count <= 0 || !Singleton<StampView>.Instance.isOpened)
                    return;

                Singleton<StampGainView>.Instance.OpenView();
            }

            /// <summary>
            /// 清空被赠送的列表
            /// </summary>
            public void ClearGainStamp()
            {
                // The local list is emptied first, then 2502 is sent.
                gainStamps.Clear();

                Singleton<StampControl>.Instance.Send2502_StampGained();
            }

            /// <summary>
            /// (赠送邮票)赠送
            /// </summary>
            /// <param name="pid">玩家id</param>
            /// <param name="stampID">邮票id</param>
            /// <param name="count">数量</param>
            /// <param name="content">留言</param>
            public void GiveStamp(ulong pid, uint stampID, uint count, string content)
            {
                // Sends 2503 at once; it opens no waiting view and does not change stamps locally.
                Singleton<StampControl>.Instance.Send2503_StampGiving(pid, stampID, count, content);
            }

            /// <summary>
            /// 改变邮票数量
            /// </summary>
            /// <param name="stampID"></param>
            /// <param name="count"></param>
            public void ChangeStamp(uint stampID, uint count)
            {
                // count is the new total, not a change: nonzero overwrites it and zero removes the
                // stamp. Example: owning 3 of stamp 12, ChangeStamp(12, 5) leaves 5 and
                // ChangeStamp(12, 0) deletes the entry.
                if (stamps.ContainsKey(stampID))
                {
                    if (count != 0)
                        stamps[stampID].count = count;
                    else
                        stamps.Remove(stampID);
                }
                else
                {
                    // An unowned stamp with count 0 is ignored. Otherwise a PStampInfo is built so
                    // that the StampData constructor fills page, index and names from the table.
                    if (count != 0)
                    {
                        PStampInfo info = new PStampInfo();

                        info.stamp_id = stampID;
                        info.stamp_cnt = count;
                        stamps.Add(stampID, new StampData(info));
                    }
                }

                // Both views are redrawn after every call, even when nothing changed;
                // StampView.UpdateView returns early unless the view is open and loaded.
                Singleton<StampView>.Instance.UpdateView();
                Singleton<StampGiftView>.Instance.UpdateView();
            }

            /// <summary>
            /// 获取总页数
            /// </summary>
            /// <returns></returns>
            public uint GetTotalPage()
            {
                // The table size is divided by stampCountPerPage and rounded up: 20 stamps at 8
                // per page gives ceil(2.5) = 3.
                int stampNum = TStamp.GetStampCount();
                return (uint)Mathf.Ceil((float)stampNum / (float)stampCountPerPage);
            }

            /// <summary>
            /// 根据邮票id由已有邮票列表中找到他的信息，如果没有拥有就返回数量为0的信息
            /// 由于要实现放大图显示做的方法
            /// </summary>
            public StampData GetDataWithID(uint StampID)
            {
                // Starts from an empty StampData, so an id that is not owned logs an error and
                // yields a count of 0 instead of null.
                StampData stampData = new StampData();

                if (stamps.ContainsKey(StampID))
                    stampData = stamps[StampID];
                else
                    OutLog.Error(null, "错误的邮票ID: " + StampID);

                return stampData;
            }

            /// <summary>
            /// 知道获得或更新了新邮票
            /// </summary>
            /// <param name="stampID"></param>
            public void GetNewStampInBattle(uint stampID, bool isNew)
            {
                // Acts only during battle with MainView open; at any other time the notice is
                // dropped.
                if (Singleton<MainView>.Instance.isOpened && World.isInBattle)
                    Singleton<MainView>.Instance.UpdateNewStamp(stampID, isNew, false);
            }

            public int GetCurrentStampCount(List<int> stampsList)
            {
                int retCnt = 0;

                // Counts how many ids in the list are owned. Repeated ids count each time, so [3,
                // 3, 5] with only 3 owned gives 2.
                for (int idx = 0; idx < stampsList.Count; ++idx)
                {
                    if (stamps.ContainsKey((uint)stampsList[idx]))
                        ++retCnt;
                }

                return retCnt;
            }

            /// <summary>
            /// (邮票兑换)
            /// </summary>
            public void GetExchangeStampList()
            {
                // Opens the waiting view, then sends 2513.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<StampControl>.Instance.Send2513_StampExchangeInfoMsg();
            }

            /// <summary>
            /// 兑换邮票
            /// </summary>
            public void ExchangeStamp(uint stampID)
            {
                // Opens the waiting view, then sends 2514 with the chosen table id.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<StampControl>.Instance.Send2514_StampExchangeMsg(stampID);
            }
        }
    }

    namespace View
    {
        using Data;
        using Model;

        //-----------------我的邮票界面--------------
        public class StampView : BaseView<StampView>
        {
            public override string prefabName { get { return "StampView"; } }
            public override ViewLayer layerType { get { return ViewLayer.UI2; } }
            public override ViewType viewType { get { return ViewType.NormalView; } }
            public override bool isFullUI { get { return true; } }
            public override bool isNeedShowBg { get { return true; } }


            private Button btnClose;         //关闭按钮
			private Button btnLeftPage;      //左翻页按钮
			private Button btnRightPage;     //右翻页按钮
            private Button btnExchange;      //邮票兑换按钮

            private UISprite newPageMark;     //新邮票标记
			private UILabel leftPageNum;      //左页码
			private UILabel rightPageNum;     //右页码

			/// <summary>
			/// Spread number, starting at 1; OnClickPage moves it by one and ClearView resets it to
			/// 1.
			/// </summary>
			private uint currentPage = 1;     //当前页码
            /// <summary>
            /// Highest page that holds a stamp flagged isNew; 0 means it has not been computed, so
            /// UpdatePageBtn scans again.
            /// </summary>
            private uint maxNewStampPage = 0; //新获得的新邮票的页码
            /// <summary>
            /// Computed once, when the view object is created, from the table size at that time.
            /// </summary>
            private uint totalPageNum = Singleton<StampModel>.Instance.GetTotalPage();      //总页码

			private int stampCountPerPage = StampModel.stampCountPerPage;       //每页邮票数量
            private List<StampData> currentStampList = new List<StampData>();   //记录当前页的邮票
            /// <summary>
            /// A fixed set of stampCountPerPage slots, built in Init and reused for every page.
            /// </summary>
            private List<StampItem> StampBtnList = new List<StampItem>();       //邮票按钮列表

            private GameObject itemClone;       //邮票克隆体
            
            private bool _isShowNewPageMark = false;//新邮票标记是否显示

			protected override void Init()
			{
				btnClose         = FindComponent<Button>("BtnClose");
				btnLeftPage      = FindComponent<Button>("BtnLeftPage");
				btnRightPage     = FindComponent<Button>("BtnRightPage");
                btnExchange      = FindComponent<Button>("BtnExchange");
                
                newPageMark      = FindComponent<UISprite>("RightPageMark");
                leftPageNum      = FindComponent<UILabel>("LeftNum");
				rightPageNum     = FindComponent<UILabel>("RightNum");

                itemClone = FindTransform("StampItem").gameObject;
                itemClone.SetActive(false);

                // Each slot is cloned from the hidden template, placed by its position i, hidden,
                // and wired to OnClickSelect.
                for (int i = 0; i < stampCountPerPage; ++i)
                {
                    StampItem newItem = new StampItem(itemClone);
                    newItem.GetButton().onClick = OnClickSelect;
                    newItem.SetPosByIndex(i);
                    newItem.SetActive(false); // 设置为隐藏
                    StampBtnList.Add(newItem);
                }

                btnClose.onClick        = OnClickClose;
				btnLeftPage.onClick     = OnClickPage;
				btnRightPage.onClick    = OnClickPage;
                btnExchange.onClick     = OnClickExchange;
			}

            protected override void HanderAfterOpenView()
            {
                base.HanderAfterOpenView();
                // The page buttons stay hidden until UpdatePageBtn sets them from the loaded data.
                HideView();

                // The list request goes out first; CheckGainStamps then works with gainStamps as
                // they are held at this moment.
                Singleton<StampModel>.Instance.GetStampList(); // 获取我的邮票信息

                Singleton<StampModel>.Instance.CheckGainStamps(); // 检查是否有赠送的邮票
            }

            protected override void HanderBeforeCloseView()
            {
                base.HanderBeforeCloseView();
            }

            public override void Destory()
            {
                base.Destory();
                currentStampList.Clear();
                StampBtnList.Clear();
            }

            //一开始先隐藏页码
            private void HideView()
            {
                btnLeftPage.SetActive(false);
                btnRightPage.SetActive(false);
            }

            /// <summary>
            /// 更新邮票信息
            /// </summary>
            public void UpdateView()
            {
                // Redraws are skipped while the view is closed or its prefab is not loaded.
                if (!isOpened || !isLoaded)
                    return;

                currentStampList.Clear();

                // 获取所有邮票
                Dictionary<uint, StampData> stampList = Singleton<StampModel>.Instance.GetAllStamps();
                // 获取我拥有的邮票
                Dictionary<uint, StampData> hasList = Singleton<StampModel>.Instance.stamps;

                // Picks the table stamps whose page equals currentPage; they come in dictionary
                // order, not slot order.
                foreach (var item in stampList)
                {
                    if (item.Value.page == currentPage)
                        currentStampList.Add(item.Value);
                }

                int listCnt = currentStampList.Count;
                int itemCnt = StampBtnList.Count;
                
                int index = 0; // 0,1,2,3,4,5,6,7

                StampData data;
                // 邮票加入列表(通过邮票表初始化界面)
                for (int i = 0; i < itemCnt; ++i)
                {
                    if (i < listCnt)
                    {
                        data = currentStampList[i];
                        // data.index is the 1-based position within the page, so with currentPage
                        // 2 a stamp at page 2, index 3 goes to slot 2. Slots at or beyond the
                        // page's stamp count are hidden by their position i.
                        index = (int)data.index - 1;
                        StampBtnList[index].SetData(data);
                    }
                    else
                    {
                        StampBtnList[i].SetActive(false); // 隐藏
                    }
                }
                
                // 设置拥有的邮票信息
                for (int i = 0; i < itemCnt; ++i)
                {
                    // The second pass lays owned data, which carries the server count, onto slots
                    // whose stamp is owned. The page test limits it to stamps of the page on
                    // screen.
                    uint id = StampBtnList[i].stampData.id;
                    uint page = StampBtnList[i].stampData.page;

                    if(hasList.ContainsKey(id) && page == currentPage)
                        StampBtnList[i].SetData(hasList[id]);
                }

                UpdatePageBtn(hasList);
            }

            //更新左右页按钮的状态
            private void UpdatePageBtn(Dictionary<uint, StampData> list)
            {
                // Each album page is a two-sided spread numbered 2p-1 and 2p: page 3 of 3 labels
                // its sides 5/6 and 6/6.
                uint leftPage = currentPage * 2 - 1;
				uint totalNum = totalPageNum * 2;

				leftPageNum.text = string.Concat(leftPage, "/", totalNum);
                rightPageNum.text = string.Concat((leftPage + 1), "/", totalNum);
                
				// The buttons hide at the ends, so OnClickPage stays between 1 and totalPageNum.
				btnLeftPage.SetActive(currentPage > 1);
				btnRightPage.SetActive(currentPage < totalPageNum);

                // Scans only while maxNewStampPage is 0. The mark shows when a new stamp sits on a
                // page after the current one.
                if (maxNewStampPage == 0)
                {
                    StampData data;
                    foreach (var item in list)
                    {
                        data = item.Value;

                        if (data.isNew && data.page > maxNewStampPage)
                            maxNewStampPage = data.page;
                    }

                    _isShowNewPageMark = currentPage < maxNewStampPage;
                }

                // Reaching that page hides the mark, and while maxNewStampPage stays nonzero no
                // rescan turns it back on.
                if (currentPage == maxNewStampPage)
                    _isShowNewPageMark = false;

                NGUITools.SetActive(newPageMark, _isShowNewPageMark);

                // Null matches no slot, so every redraw clears the selection.
                OnClickSelect(null);
            }

            //清空
            private void ClearView()
            {
                //按钮页码归1
                currentPage = 1;
                // Reset so that the next open rescans for new stamps.
                maxNewStampPage = 0;

                for (int i = 0; i < StampBtnList.Count; ++i)
                    StampBtnList[i].SetActive(false);

                OnClickSelect(null);
            }

            //选中
            private void OnClickSelect(GameObject go)
            {
                // Only the slot whose button is the sender is marked selected; every other slot is
                // cleared.
                for (int i = 0; i < stampCountPerPage; ++i)
                    StampBtnList[i].SetSelected(go == StampBtnList[i].GetButton().gameObject);
            }

            //翻页
            void OnClickPage(GameObject go)
			{
				// Any sender other than the left button counts as the right button.
				if (go == btnLeftPage.gameObject)
					currentPage--;
				else
					currentPage++;

				UpdateView();
			}

            //兑换
            void OnClickExchange(GameObject go)
            {
                Singleton<StampExcView>.Instance.OpenView();
            }

            //关闭
            void OnClickClose(GameObject go)
			{
                // ClearView runs before closing, so the next open starts on page 1 with nothing
                // selected.
                ClearView();
                CloseView();
			}
        }
    }
}
