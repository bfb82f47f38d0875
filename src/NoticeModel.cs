/*
 * Holds the notice and activity mark flags that NoticeView writes and reads, and routes an
 * activity id to the screen it refers to. OpenActView first closes NoticeView, then casts the id
 * to ActViewType and opens the matching view or runs the matching model action.
 */
using Com.Data;
using DORVOZA.Common;
using Com.Game.Behavior.View;

public class NoticeModel : BaseModel<NoticeModel>
{
    public bool noticeMark = false;
    public bool activityMark = false;

    public void OpenActView(int id)
    {
        Singleton<NoticeView>.Instance.CloseView();
        // An id without a case does nothing beyond closing NoticeView.
        switch ((ActViewType)id)
        {
            case ActViewType.Mall:
                Singleton<MallView>.Instance.OpenView();
                break;
            case ActViewType.Chest:
                Singleton<ChestView>.Instance.OpenView();
                break;
            case ActViewType.Decoration:
                Singleton<ChestView>.Instance.OpenDecorationView();
                break;
            case ActViewType.FormulaView:
                Singleton<ChestView>.Instance.OpenFormulaView();
                break;
            case ActViewType.Stamp:
                Singleton<StampView>.Instance.OpenView();
                break;
            case ActViewType.Activity:
                Singleton<MysteryShopModel>.Instance.GetMysteryShopInfo();
                break;
            case ActViewType.Watch:
                // During a family war, a timed message is shown instead of the watch view.
                if(Singleton<FamilyWarModel>.Instance.IsInFamilyWar())
                {
                    Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240665), 2);
                }
                else
                {
                    Singleton<WatchView>.Instance.OpenView();
                }
                break;
            case ActViewType.Corps:
                Singleton<CorpsModel>.Instance.OpenMyCorpsView();
                break;
            case ActViewType.Beauty:
                // The beauty view opens only when its model reports it open; otherwise nothing
                // opens.
                if (Singleton<BeautyModel>.Instance.IsBeautyOpen())
                    Singleton<BeautyView>.Instance.OpenView();
                break;
            default:
                break;
        }
    }
}
