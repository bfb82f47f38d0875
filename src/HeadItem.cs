/*
 * Shows a player avatar: a default sprite picked from the id appears at once, then a texture is
 * loaded from a head URL, given directly or looked up by id. A requestId token makes callbacks
 * from older requests do nothing once new data is set. OnUpdate reports whether a texture was
 * applied, and receives false on empty URLs, failed lookups or loads that return no texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeadItem
{
    UISprite spHead;
    UITexture texHead;

    public Action<bool> OnUpdate;

    /// <summary>
    /// Bumped by SetDefaultHead; each asynchronous callback compares it with the value it captured.
    /// </summary>
    int requestId;

    public HeadItem(UISprite spHead, UITexture texHead)
    {
        this.spHead = spHead;
        this.texHead = texHead;
    }

    public void SetData(ulong pid, string headUrl, bool isShowBig = false)
    {
        SetDefaultHead(pid);
        if (isShowBig)
            UpdateBigHead(headUrl);
        else
            UpdateHead(headUrl);
    }

    /// <summary>
    /// Looks the URL up by id first, then follows the same path as the overload that takes a URL.
    /// </summary>
    public void SetData(ulong pid, bool isShowBig = false) {
        SetDefaultHead(pid);

        List<ulong> pidList = new List<ulong>();
        pidList.Add(pid);
        // The callback may fire after this item has been given other data; it is ignored then.
        int id = requestId;
        AssetManager.Instance.LoadHeadUrl(pidList, (Dictionary<ulong, string> url) =>
        {
            if (id != requestId)
                return;
            if (url != null && url.ContainsKey(pid))
            {
                if (isShowBig)
                    UpdateBigHead(url[pid]);
                else
                    UpdateHead(url[pid]);
            }
            else {
                TriggerUpdateAction(false);
            }
        });
    }

    public void SetDefaultHead(ulong pid)
    {
        // Bumped before the null check, so older callbacks are dropped even when there is no
        // sprite.
        requestId++;
        if (spHead == null)
            return;

        spHead.gameObject.SetActive(true);
        // pid % 3 + 1 gives 1 to 3; for example, pid 7 gives "friendhead2".
        spHead.spriteName = "friendhead" + (pid%3 + 1);
        texHead.gameObject.SetActive(false);
    }

    void UpdateHead(string url)
    {
        // UpdateHead does not bump the token itself, so two calls after the same SetDefaultHead
        // can both apply.
        int id = requestId;
        if (string.IsNullOrEmpty(url)) {
            TriggerUpdateAction(false);
        }
        else
            AssetManager.Instance.LoadHead(url, (UnityEngine.Object obj) =>
            {
                if (id != requestId)
                    return;
                var tex = obj as Texture2D;
                // A missing texture or a missing texHead reports failure and leaves the default
                // sprite.
                if (tex != null && texHead != null)
                {
                    NGUITools.SetActive(texHead, true);
                    texHead.mainTexture = tex;
                    NGUITools.SetActive(spHead, false);
                    TriggerUpdateAction(true);
                }
                else {
                    TriggerUpdateAction(false);
                }
            });
    }

    void UpdateBigHead(string url)
    {
        if (string.IsNullOrEmpty(url)) {
            TriggerUpdateAction(false);
        } else {
            // Converted to the large-photo URL, then loaded like a normal head.
            url = PersonCenterModule.GetBigPhotoUrl(url);
            UpdateHead(url);
        }
    }

    void TriggerUpdateAction(bool suc = false) {
        if (OnUpdate != null)
            OnUpdate(suc);
    }
}
