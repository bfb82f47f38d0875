/*
 * Builds a paged emoji picker from the shared face atlas and reports the chosen sprite index to a
 * caller. The constructor finds the child widgets, hides the template page and the panel, and
 * starts a coroutine that adds one page of up to twelve faces, yielding between pages. It then
 * clones one page-indicator toggle per page and centers the row of toggles. Show stores the
 * callback and opens the panel. Clicking a face passes its atlas index to that callback and hides
 * the panel, and each snap of the scroll view switches on the matching toggle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DORVOZA.Common;
using DORVOZA.CCHalf.Controller;

namespace DORVOZA.CCHalf.UI
{
	public class CSFaceShowBox
	{
        private GameObject gameObject;
        private Transform transform;

        #region component
        private UIButton btn_Bg;
        private UIGrid grid_ToggleGroup;
        private List<UIToggle> toggleList;
        private UIScrollView scv_Face;
        private UIGrid grid_CenterChild;
        private GameObject go_FacePageClone;
        private List<FacePage> facePageList;
        #endregion

        private UIAtlas faceAtlas;
        Action<int> callback;

        public CSFaceShowBox(GameObject go)
        {
            gameObject = go;
            transform = go.transform;

            toggleList = new List<UIToggle>();
            facePageList = new List<FacePage>();

            btn_Bg = transform.Find("Bg").GetComponent<UIButton>();
            grid_ToggleGroup = transform.Find("ToggleGrid").GetComponent<UIGrid>();
            toggleList.Add(transform.Find("ToggleGrid/TogglePoint").GetComponent<UIToggle>());

            scv_Face = transform.Find("FaceScrollView").GetComponent<UIScrollView>();
            grid_CenterChild = transform.Find("FaceScrollView/FaceCenterOnChild").GetComponent<UIGrid>();
            go_FacePageClone = transform.Find("FaceScrollView/FaceCenterOnChild/FaceGridContainer").gameObject;
            go_FacePageClone.SetActive(false);
            // ChangeToggle runs each time the center-on-child snap finishes, so the indicator
            // follows swipes.
            transform.Find("FaceScrollView/FaceCenterOnChild").GetComponent<UICenterOnChild>().onFinished = ChangeToggle;

            EventDelegate.Add(btn_Bg.onClick, Hide);

            Hide();

            // CSFaceModel.Init must have run before this, since the coroutine reads its atlas.
            ThreadManager.StartCoroutine(UpdateFace());
		}

        private IEnumerator UpdateFace()
        {
            faceAtlas = CSFaceModel.Instance.atlas;
            BetterList<string> spriteList = faceAtlas.GetListOfSprites();
            int curIndex = 0;

            // Each pass builds one page starting at curIndex; with 30 sprites, pages start at 0,
            // 12 and 24, and the last page holds 6 faces.
            while (curIndex < spriteList.size)
            {
                GameObject facePageObj = GameObject.Instantiate(go_FacePageClone);
                facePageObj.transform.SetParent(grid_CenterChild.transform, false);
                facePageObj.SetActive(true);
                FacePage facePage = new FacePage(facePageObj);
                facePageList.Add(facePage);

                facePage.SetFace(faceAtlas, curIndex, scv_Face, OnFaceClick);
                grid_CenterChild.Reposition();

                curIndex += FacePage.MAXCNT;
                yield return null;
            }

            // The prefab's single toggle serves page one, so only Count-1 copies are added; with 3
            // pages, 2 are cloned.
            UIToggle firstToggle = toggleList[0];
            for (int i = 1; i < facePageList.Count; i++)
            {
                UIToggle temp = GameObject.Instantiate(firstToggle);
                temp.transform.SetParent(grid_ToggleGroup.transform, false);
                toggleList.Add(temp);
            }

            grid_ToggleGroup.Reposition();
            // Shifting the row left by half its total width centers it; 3 toggles with cellWidth
            // 20 give a width of 60 and x = -30.
            float gridWidth = grid_ToggleGroup.cellWidth * toggleList.Count;
            Vector3 pos = grid_ToggleGroup.transform.localPosition;
            grid_ToggleGroup.transform.localPosition = new Vector3(-gridWidth / 2, pos.y, pos.z);
            toggleList[0].value = true;

            // The template is destroyed only after every page and toggle has been made from it.
            GameObject.Destroy(go_FacePageClone);
        }


        private void ChangeToggle()
        {
            float clipOffsetX = scv_Face.panel.clipOffset.x;
            // The page index is the horizontal clip offset divided by the page width; an offset of
            // 960 with cellWidth 480 selects toggle 2.
            int index = (int)(clipOffsetX / grid_CenterChild.cellWidth);
            toggleList[index].value = true;
        }

        /// <summary>
        /// i is the sprite's index in the whole atlas, not its position within a page.
        /// </summary>
        public void OnFaceClick(int i) 
        {
            if (callback != null)
                callback(i);

			Hide();
        }

		public void Show(Action<int> callback)
		{
            gameObject.SetActive(true);
		    this.callback = callback;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void OnDestroy()
        {
            ThreadManager.StopCoroutine(UpdateFace());
        }

        class FacePage
        {
            private GameObject gameObject;
            private Transform transform;
            private UIGrid grid_Container;

            /// <summary>
            /// Each face sprite and its collider are 80 by 80 units.
            /// </summary>
            private static readonly int width = 80;
            private static readonly int height = 80;
            public static readonly int MAXCNT = 12;

            public FacePage(GameObject go)
            {
                gameObject = go;
                transform = go.transform;
                grid_Container = transform.Find("FaceGrid").GetComponent<UIGrid>();
            }

            public void SetFace(UIAtlas faceAtlas, int startIndex, UIScrollView scrollview, Action<int> callback)
            {
                BetterList<string> spriteList = faceAtlas.GetListOfSprites();

                // The last page is cut off at the sprite count, so a start of 24 with 30 sprites
                // gives faces 24 to 29.
                int endIndex = startIndex + MAXCNT;
                endIndex = Mathf.Min(endIndex, spriteList.size);
                for (int i = startIndex; i < endIndex; i++)
                {
                    UISprite face = NGUITools.AddSprite(grid_Container.gameObject, faceAtlas, spriteList[i]);
                    face.width = width;
                    face.height = height;
                    // Depth rises with the atlas index, starting at 100.
                    face.depth = i + 100;

                    // The drag forwarder lets a swipe that starts on a face still scroll the
                    // pages.
                    UIDragScrollView drag = face.gameObject.AddComponent<UIDragScrollView>();
                    drag.scrollView = scrollview;
                    UIButton btn = face.gameObject.AddComponent<UIButton>();

                    BoxCollider box = NGUITools.AddWidgetCollider(face.gameObject);
                    box.size = new Vector2(width, height);
                    box.center = Vector2.one;

                    // Copying i into a local gives each click handler its own index instead of the
                    // loop variable's final value.
                    var index = i;
                    EventDelegate.Add(btn.onClick, () => { callback(index); });
                }

                grid_Container.Reposition();
            }
        }
	}
}
