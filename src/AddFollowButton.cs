/*
 * Drives a follow/unfollow toggle on a Button. It finds the "background" and "highlight" child
 * sprites, then shows or hides the button for a target player id. A click sends an add or remove
 * request to FriendControl, and both sprites are switched to match FriendModel's follow cache. The
 * sprites refresh when the request's reply runs the callback, and also whenever Update_Follow is
 * raised for the current id.
 */
using UnityEngine;

/// <summary>
/// 添加关注按钮
/// </summary>
public class AddFollowButton
{
    private Button btnAddFollow;
    private UISprite spAddFollow;
    private UISprite spAddFollowHighLight;
    private ulong pid;

    /// <summary>
    /// 装饰
    /// </summary>
    public static AddFollowButton Decorate(Button button, ulong pid = 0)
    {
        return new AddFollowButton(button, pid);
    }

    /// <summary>
    /// The pid argument is not stored, so the target id stays 0 until SetId or SetIdWithoutAi runs.
    /// The listener compares the event's id against whatever this.pid holds when the event fires.
    /// </summary>
    public AddFollowButton(Button button, ulong pid)
    {
        btnAddFollow = button;
        spAddFollow = button.transform.FindChild("background").GetComponent<UISprite>();
        spAddFollowHighLight = button.transform.FindChild("highlight").GetComponent<UISprite>();
        EventDispatcher.AddEventListener<ulong>(GameEvent.Update_Follow, delegate(ulong pid1)
        {
            if (pid1 == this.pid) {
                UpdateFollow();
            }
        });
    }

    public void SetId(ulong pid)
    {
        this.pid = pid;
        // pid is unsigned, so pid <= 0 only matches 0. The button is also hidden for the local
        // player's own id and, unlike SetIdWithoutAi, during an AI battle.
        if (pid <= 0 || pid == World.pid || World.isInAIBattle)
        {
            btnAddFollow.gameObject.SetActive(false);
        }
        else
        {
            btnAddFollow.gameObject.SetActive(true);
            // 添加关注事件
            btnAddFollow.onClick -= ClickAddFollow;
            // Removing the handler before adding it keeps exactly one ClickAddFollow subscription
            // when SetId is called repeatedly on the same button.
            btnAddFollow.onClick += ClickAddFollow;
            UpdateFollow();
        }
    }
    public void SetIdWithoutAi(ulong pid)
    {
        this.pid = pid;
        if (pid <= 0 || pid == World.pid)
        {
            btnAddFollow.gameObject.SetActive(false);
        }
        else
        {
            btnAddFollow.gameObject.SetActive(true);
            // 添加关注事件
            btnAddFollow.onClick -= ClickAddFollow;
            btnAddFollow.onClick += ClickAddFollow;
            UpdateFollow();
        }
    }

    private void ClickAddFollow(GameObject go)
    {
        if (!FriendModel.Instance.IsFollowInCache(pid))
        {
            FriendControl.Instance.Send1603_AddFocus(pid, UpdateFollow);
        }
        else
        {
            FriendControl.Instance.Send1608_DelFocus(pid, UpdateFollow);
        }
    }

    private void UpdateFollow()
    {
        if (FriendModel.Instance.IsFollowInCache(pid))
        {
            spAddFollow.spriteName = "button-yiguanzhu";
        }
        else
        {
            spAddFollow.spriteName = "button-guanzhu";
        }
        // The highlight sprite always mirrors the background sprite, so the pressed state shows
        // the same followed or unfollowed image.
        spAddFollowHighLight.spriteName = spAddFollow.spriteName;
    }
}
