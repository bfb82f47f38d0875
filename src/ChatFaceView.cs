/*
 * Builds and runs a paged emoticon picker from the chat model's sprite atlas. The constructor
 * finds the scroll view, a page template and one page-indicator toggle, hides the view, then
 * builds every page once. Each page is cloned from the template and holds at most 12 sprites, and
 * one extra indicator toggle is cloned per page beyond the first. When the centering component
 * finishes snapping, the horizontal clip offset selects the matching indicator. Show stores a
 * callback that gets the clicked sprite's index in the atlas sprite list, after which the view
 * hides itself.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DORVOZA.Common;

public class ChatFaceView
{
    /// <summary>
    /// One page of faces, wrapping a cloned container whose "FaceGrid" child receives the sprites.
    /// </summary>
    private class FacePage
    {
        GameObject gameObject;

        Transform transform;

        UIGrid grid_Container;

                /// <summary>
                /// Faces per page; UpdateFace advances its start index by this amount so pages
                /// never overlap.
                /// </summary>
                public static readonly int MAXCNT = 12;
        /// <summary>
        /// Pixel size used for both each face sprite and its click collider.
        /// </summary>
        static readonly int width = 80;

        static readonly int height = 80;

                public FacePage(GameObject go)
        {
            this.gameObject = go;
            this.transform = go.transform;

            this.grid_Container = transform.Find("FaceGrid").GetComponent<UIGrid>();
        }
                /// <summary>
                /// Adds sprites for atlas indices from startIndex up to startIndex + 12, clamped to
                /// the sprite count; with 30 sprites and startIndex 24 the loop covers 24 to 29,
                /// giving six faces.
                /// </summary>
                public void SetFace(UIAtlas faceAtlas, int startIndex, UIScrollView scrollview, Action<int> callback)
        {
            BetterList<string> face_spNames = faceAtlas.GetListOfSprites();
            int endindex = startIndex + FacePage.MAXCNT;
            endindex = Mathf.Min(endindex, face_spNames.size);
            for (int j = startIndex; j < endindex; j++)
            {
                UISprite face_sp = NGUITools.AddSprite(grid_Container.gameObject, faceAtlas, face_spNames[j]);
                face_sp.width = width;
                face_sp.height = height;
                face_sp.depth = j + 100;
                // Lets a drag that starts on a face scroll the pager instead of stopping at the
                // button.
                UIDragScrollView dragScrollView = face_sp.gameObject.AddComponent<UIDragScrollView>();
                dragScrollView.scrollView = scrollview;

                UIButton button = face_sp.gameObject.AddComponent<UIButton>();
                // NGUI buttons only get clicks through a collider, so one is added and sized to
                // the sprite.
                BoxCollider boxCollider = NGUITools.AddWidgetCollider(face_sp.gameObject);
                boxCollider.size = new Vector2(width, height);
                boxCollider.center = Vector2.one;

                // The for-loop variable is shared by all iterations, so each lambda needs its own
                // copy; capturing j would make every face report endindex.
                int index = j;
                EventDelegate.Add(button.onClick, () =>
                {
                    callback(index);
                });
            }
            // Lays out the grid once, after all faces of the page exist.
            grid_Container.Reposition();
        }
    }
    GameObject gameObject;

    Transform transform;

    UIButton btn_Bg;

    UIGrid grid_ToggleGroup;

    List<UIToggle> toggleList;

    UIScrollView scv_Face;

    UIGrid grid_CenterChild;

    GameObject go_FacePageClone;

    List<FacePage> facePageList;

    UIAtlas faceAtlas;

    Action<int> callback;

        public ChatFaceView(GameObject go)
    {
        this.gameObject = go;
        this.transform = go.transform;
        this.toggleList = new List<UIToggle>();
        this.facePageList = new List<FacePage>();

        btn_Bg = transform.Find("Bg").GetComponent<UIButton>();
        grid_ToggleGroup = transform.Find("ToggleGrid").GetComponent<UIGrid>();
        toggleList.Add(transform.Find("ToggleGrid/TogglePoint").GetComponent<UIToggle>());
        scv_Face = transform.Find("FaceScrollView").GetComponent<UIScrollView>();
        grid_CenterChild = transform.Find("FaceScrollView/FaceCenterOnChild").GetComponent<UIGrid>();
        go_FacePageClone = transform.Find("FaceScrollView/FaceCenterOnChild/FaceGridContainer").gameObject;
        // The template is deactivated so it is never laid out as a page itself.
        go_FacePageClone.SetActive(false);
        transform.Find("FaceScrollView/FaceCenterOnChild").GetComponent<UICenterOnChild>().onFinished=ChangeToggle;

        EventDelegate.Add(btn_Bg.onClick, Hide);
        // Hide runs before UpdateFace, and the constructor is the only shown caller of UpdateFace,
        // so pages are built once per view.
        Hide();
        UpdateFace();
    }

        private void UpdateFace()
    {
        faceAtlas = Singleton<ChatModel>.Instance.atlas;
        // With no atlas it returns before creating pages, so the template stays (inactive) and no
        // toggle is switched on.
        if (faceAtlas == null) return;
        BetterList<string> face_spNames = faceAtlas.GetListOfSprites();
        // One page per 12 sprites: 30 sprites give i = 0, 12, 24, so three pages.
        for (int i = 0; i < face_spNames.size; i += FacePage.MAXCNT)
        {
            GameObject container_go = UnityEngine.Object.Instantiate<GameObject>(go_FacePageClone);
            container_go.transform.SetParent(grid_CenterChild.transform, false);
            container_go.SetActive(true);
            FacePage page = new FacePage(container_go);
            facePageList.Add(page);
            page.SetFace(faceAtlas, i, scv_Face, OnFaceClick);
            grid_CenterChild.Reposition();
        }


        // The toggle found in the constructor is the first page's indicator and the prefab for the
        // rest, so the loop starts at 1.
        var pointPrefab = toggleList[0];
        for (int i = 1; i < facePageList.Count; i++)
        {
            var point = UnityEngine.Object.Instantiate(pointPrefab);
            point.transform.SetParent(grid_ToggleGroup.transform, false);
            toggleList.Add(point);
        }
        grid_ToggleGroup.Reposition();
        // Centers the indicator row by moving it left half its total width; three toggles with
        // cellWidth 30 put it at x = -45.
        float gridWidth = grid_ToggleGroup.cellWidth * toggleList.Count;
        Vector3 pos = grid_ToggleGroup.transform.localPosition;
        grid_ToggleGroup.transform.localPosition = new Vector3(-gridWidth/2, pos.y, pos.z);
        toggleList[0].value = true;
        // The template is destroyed only after every page has been cloned from it.
        UnityEngine.Object.Destroy(go_FacePageClone);
    }

        void ChangeToggle()
    {
        float offest = scv_Face.panel.clipOffset.x;
        // Page index is the clip offset divided by the page width, truncated; an offset of 560
        // with cellWidth 280 selects page 2.
        int index = (int)(offest / grid_CenterChild.cellWidth);
        toggleList[index].value = true;
    }

        public void OnFaceClick(int i)
    {
        // Runs without a callback too, and hides the picker either way.
        if (callback != null) callback(i);
        Hide();
    }

        public void Show(Action<int> callback)
    {
        gameObject.SetActive(true);
        // Each Show replaces the previous callback.
        this.callback = callback;
    }

        public void Hide()
    {
        gameObject.SetActive(false);
    }

}
