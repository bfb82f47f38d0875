/*
 * Runs a three-slot looping carousel of activity pictures, 900 units apart, that advances on a
 * repeating timer and can also be swiped. Awake clones the ActPic template into three items. The
 * drag handlers move those items. OnDragOut and the timer callback then pick target slots: items
 * that stay on screen are tweened, and the item that wraps to the far side jumps there, where
 * SetCurPic gives it the next picture. curIdx tracks the centred slot and curPic the current
 * activity, and every change of curPic is reported to NoticeView's SetCurItem. A click opens the
 * current activity through NoticeModel.
 */
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class NoticeActController : UnityEngine.MonoBehaviour
{
    int curPic = 1;
    /// <summary>
    /// curIdx is the centred slot, 0 to 2; curPic is the activity index, wrapped by SetCurPic.
    /// </summary>
    int curIdx = 1;
    int timerInterval = 3000;
    int itemWidth = 900;
    uint timerID = 0;
    bool isDraging = false;
    float dragOffset = 0;
    List<NoticeActItem> ListBg = new List<NoticeActItem>();
    List<TNoticeView> ListAct;
    UnityEngine.GameObject BgClone;
    int toPic = 0;
    float posX;
    float posY;

    void Awake()
    {
        ListAct = TNoticeView.GetNoticeData();
        if (ListAct.Count > 0)
        {
            BgClone = transform.FindChild("ActPic").gameObject;
            posX = BgClone.transform.localPosition.x;
            posY = BgClone.transform.localPosition.y;
            // Slots start at -900, 0 and 900, and pictures repeat when there are fewer than three
            // activities (two activities give pictures 0, 1, 0); the template is then hidden so
            // only the clones show.
            for (int i = 0; i < 3; i++)
            {
                var item = new NoticeActItem(BgClone);
                item.SetLocalPos((i - 1) * itemWidth, 0);
                item.SetPic(ListAct[i % ListAct.Count].ui_name);
                ListBg.Add(item);
            }
            BgClone.gameObject.SetActive(false);
        }
    }

    void OnDrag(UnityEngine.Vector2 vec)
    {
        if (isDraging && ListAct.Count > 1)
        {
            // Only the latest drag delta is kept; its sign decides the swipe direction in
            // OnDragOut.
            dragOffset = vec.x;
            UnityEngine.Vector3 curPos;
            for (int i = 0; i < 3; i++)
            {
                curPos = new UnityEngine.Vector3(ListBg[i].transform.localPosition.x + vec.x, 0f);
                ListBg[i].transform.localPosition = CheckScreenPos(curPos, i);
            }
        }
    }

    void OnDragOver()
    {
        if (ListAct.Count > 1)
        {
            isDraging = true;            
            TimerHeap.DelTimer(timerID);

            // Stops auto-scroll and any running tweens; when curIdx is not 0, the items are
            // re-spaced 900 apart around the centred item, which keeps its current position.
            curIdx = (curIdx + 3) % 3;

            var firstPosX = ListBg[curIdx].transform.localPosition.x;
            for (int i = 0; i < 3; i++)
            {
                ListBg[i].CloseTw();
                if (curIdx > 0)
                    ListBg[i].transform.localPosition = new UnityEngine.Vector3(firstPosX + itemWidth * (i - curIdx), 0);
            }
        }
    }

    void OnDragOut()
    {
        if (ListAct.Count > 1)
        {
            isDraging = false;
            // A positive last delta steps curIdx back and a negative one steps it forward; zero
            // leaves it unchanged.
            if (dragOffset > 0)
                curIdx--;
            else if (dragOffset < 0)
                curIdx++;
            curIdx = (curIdx + 3) % 3;
            float toPosX = 0;
            for (int i = 0; i < 3; i++)
            {
                toPosX = posX + itemWidth * (i - curIdx);
                toPosX = CheckScreenPos(toPosX, i);
                // Example with posX 0 and a leftward swipe moving curIdx from 1 to 2: the targets
                // are -1800 (wrapped to 900), -900 and 0; the last two tween, while item 0 jumps
                // to 900 and SetCurPic(+1) advances curPic and gives it the next picture.
                if ((dragOffset > 0 && toPosX >= 0) || (dragOffset < 0 && toPosX <= 0))
                {
                    ListBg[i].SetTwPos(toPosX);
                }
                else if(dragOffset != 0)
                {
                    // offSet has the opposite sign of the drag: -1 after a rightward drag and +1
                    // after a leftward one.
                    int offSet = (int)(-dragOffset / UnityEngine.Mathf.Abs(dragOffset));
                    SetCurPic(offSet, i);
                    ListBg[i].transform.localPosition = new UnityEngine.Vector3(toPosX, 0);
                }
            }

            dragOffset = 0;
            Singleton<NoticeView>.Instance.SetCurItem(curPic);
            // Auto-scroll resumes 250 ms later than a normal interval.
            ResetTimer(0.25f);
        }
    }

    void OnClick()
    {
        Singleton<NoticeModel>.Instance.OpenActView(ListAct[curPic % ListAct.Count].ui_id);
    }

    void OnEnable()
    {
        ResetTimer(0);
    }

    void OnDisable()
    {
        // Disabling stops auto-scroll and sets curPic back to 1; OnEnable restarts the timer with
        // no extra delay.
        curPic = 1;
        TimerHeap.DelTimer(timerID);
    }

    void ResetTimer(float time = 0)
    {
        if (ListAct.Count > 1)
        {
            TimerHeap.DelTimer(timerID);
            float toPosX = 0;
            // The first wait is timerInterval plus the extra seconds in milliseconds; for example,
            // 0.25 gives 3250.
            uint waitTime = (uint)(timerInterval + time * 1000);
            timerID = TimerHeap.AddTimer(waitTime, timerInterval, () =>
                {
                    UnityEngine.Vector3 curPos;
                    for (int i = 0; i < 3; i++)
                    {
                        curPos = CheckScreenPos(ListBg[i].transform.localPosition, i);
                        ListBg[i].transform.localPosition = curPos;
                        // Each tick moves every item one slot left. With curIdx 0 and items at
                        // -900, 0 and 900, item 0's target of -1800 wraps to 900, which is to its
                        // right, so it jumps there and gets the next picture while the other two
                        // tween left.
                        toPosX = posX + itemWidth * (i - curIdx - 1);
                        toPosX = CheckScreenPos(toPosX, i);
                        ListBg[i].CloseTw();

                        if (toPosX > curPos.x)
                        {
                            curPos.x = toPosX;
                            SetCurPic(1, i);
                            ListBg[i].transform.localPosition = curPos;
                        }
                        else
                        {
                            ListBg[i].SetTwPos(toPosX);
                        }
                    }
                    Singleton<NoticeView>.Instance.SetCurItem(curPic);
                    curIdx = (curIdx + 1) % 3;
                });
        }
    }

    void SetCurPic(int offSet, int idx)
    {
        // Adding Count keeps a -1 offset non-negative: with Count 3, curPic 0 and offset -1,
        // curPic becomes 2; toPic takes one more step the same way and becomes 1, and that picture
        // is loaded into the slot.
        curPic = (curPic + ListAct.Count + offSet) % ListAct.Count;
        toPic = (curPic + ListAct.Count + offSet) % ListAct.Count;
        ListBg[idx].SetPic(ListAct[toPic].ui_name);
    }

    float CheckScreenPos(float x, int idx)
    {
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(x,0,0);;
        return CheckScreenPos(pos, idx).x;;
    }

    UnityEngine.Vector3 CheckScreenPos(UnityEngine.Vector3 pos, int idx)
    {
        // Applies a single wrap by the three-slot loop length of 2700, so -1850 becomes 850 and
        // 1900 becomes -800; -1800 and 1800 themselves wrap to 900 and -900.
        if (pos.x <= - 2 * itemWidth)
        {
            pos = new UnityEngine.Vector3(pos.x + 3 * itemWidth, 0);
        }
        else if (pos.x >= 2 * itemWidth)
        {
            pos = new UnityEngine.Vector3(pos.x - 3 * itemWidth, 0);
        }
        return pos;
    }
}
