/*
 * Loads head images by key, fits each within 64x64 and packs them into one shared 1024x512 texture
 * of 128 cells, 16 columns by 8 rows, returning sprites cut from their cell. A request is answered
 * from a live sprite in urlToSprite, else from a cell still mapped to the key, else by a load that
 * reads a cached local JPG named by the key's MD5 if one exists and the key itself otherwise.
 * Requests for a key already loading merge into one WaitAction and are all answered together. Init
 * must run first, since it creates the shared texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DORVOZA.Common
{
    public class HeadSpriteMgr : Singleton<HeadSpriteMgr>, ISpriteMgr
    {
        private bool isInit = false;
        /// <summary>
        /// Slot i holds a weak reference to the last sprite cut from cell i; a null slot means the
        /// cell was never used, and a dead target means it may be reused.
        /// </summary>
        private WeakReference[] spritesInAltas = new WeakReference[128];//存放altas对应的序列上的sprite
        private bool isFull = false;
        /// <summary>
        /// urlInAltasDic and indexInAltasDic mirror each other, key to cell and cell to key, so
        /// when a cell is overwritten its previous key can be dropped.
        /// </summary>
        private Dictionary<string, int> urlInAltasDic = new Dictionary<string, int>();//存放url对应的sprites序列中的序号
        private Dictionary<int, string> indexInAltasDic = new Dictionary<int, string>();

        /// <summary>
        /// Weak references let sprites be collected once nothing else holds them; a dead entry
        /// falls through to the cell lookup or a fresh load.
        /// </summary>
        private Dictionary<string, WeakReference> urlToSprite = new Dictionary<string, WeakReference>();

        class WaitAction
        {
            public Action<Sprite> onDone;
            public Action<string> onFail;

            public void Clear()
            {
                onDone = null;
                onFail = null;
            }
        }
        /// <summary>
        /// Callbacks waiting per key; actionSet holds the keys with a load in flight, so a second
        /// request does not start a second load.
        /// </summary>
        private Dictionary<string, WaitAction> actionDic = new Dictionary<string, WaitAction>();
        private HashSet<string> actionSet = new HashSet<string>();

        private Texture2D altas;

        public void Init()
        {
            if (isInit == false)
            {
                // RGB24 stores no alpha, so any transparency in the source images is lost in the
                // cells.
                altas = new Texture2D(1024, 512, TextureFormat.RGB24, false);
                isInit = true;
            }
        }

        /// <summary>
        /// Picks a cell for t: first the lowest never-used cell, then, once all 128 have been used,
        /// the lowest cell whose sprite has been collected; if none is free, index is -1 and the
        /// sprite is built straight from t instead of the shared texture.
        /// </summary>
        private Sprite WriteImageInAltas(Texture2D t, out int index)
        {
            Sprite ret = null;
            if (isFull == false)
            {
                for (int i = 0; i < 128; i++)
                {
                    if (spritesInAltas[i] == null)
                    {
                        ret = GetSpriteFromAltas(i, t);
                        index = i;
                        // Filling cell 127 marks the table full, after which only cells whose weak
                        // target has died are reused.
                        if (i == 127)
                        {
                            isFull = true;
                        }
                        return ret;
                    }
                }
            }
            if (isFull == true)
            {
                for (int i = 0; i < 128; i++)
                {
                    if (spritesInAltas[i].Target as Sprite == null)
                    {
                        ret = GetSpriteFromAltas(i, t);
                        index = i;
                        return ret;
                    }
                }
            }

            //缓存满了
            index = -1;
            // This fallback sprite covers the whole of t, which is at most 64x64.
            return Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.zero);
        }

        //从altas中获取小sprite
        private Sprite GetSpriteFromAltas(int index, Texture2D t = null)
        {
            //第几行
            int i = index / 16;
            //每一行的第几列
            int n = index % 16;

            // The cell index maps onto a 64-pixel grid, e.g. index 37 gives row 2, column 5, so x
            // = 320 and y = 128.
            var x = n * 64;
            var y = i * 64;

            if (t != null)
            {
                //替换altas上对应区域的像素
                int w = Mathf.Min(t.width, 64);
                int h = Mathf.Min(t.height, 64);
                // The whole cell is cleared to black first, so a smaller image does not leave
                // parts of the previous occupant visible around it.
                altas.SetPixels(x, y, 64, 64, new Color[64 * 64]);
                Color[] cs = t.GetPixels(0, 0, w, h);
                altas.SetPixels(x, y, w, h, cs);
                // Apply uploads the changed pixels to the GPU; without it the sprites would still
                // show the old content.
                altas.Apply();
            }
            // When t is null, as on a cell hit in GetSprite, this only cuts a new sprite over the
            // pixels already there.
            Sprite ret = Sprite.Create(altas, new Rect(x, y, 64, 64), Vector2.zero);
            if (spritesInAltas[index] == null)
            {
                spritesInAltas[index] = new WeakReference(ret);
            }else
            {
                spritesInAltas[index].Target = ret;
            }
            return ret;
        }

        #region GetSprite
        public void GetSprite(string urlOrOther, Action<Sprite> callback)
        {
            GetSprite(urlOrOther, callback, null);
        }

        public void GetSprite(string urlOrOther, Action<Sprite> onDone, Action<string> onFail)
        {
            // Removing before adding keeps the same delegate from being registered twice when one
            // caller asks again for the same key.
            if (actionDic.ContainsKey(urlOrOther))
            {
                actionDic[urlOrOther].onDone -= onDone;
                actionDic[urlOrOther].onFail -= onFail;
                actionDic[urlOrOther].onDone += onDone;
                actionDic[urlOrOther].onFail += onFail;
            }
            else
            {
                WaitAction wa = new WaitAction();
                wa.onDone = onDone;
                wa.onFail = onFail;
                actionDic[urlOrOther] = wa;
            }

            if(urlToSprite.ContainsKey(urlOrOther))
            {
                WeakReference w = urlToSprite[urlOrOther];
                // A live sprite answers at once, and every callback merged for this key, including
                // any waiting on a load still in flight, is called with it and cleared.
                if(w.Target as Sprite != null)
                {
                    if (actionDic[urlOrOther].onDone != null)
                    {
                        actionDic[urlOrOther].onDone(w.Target as Sprite);
                    }
                    actionDic[urlOrOther].Clear();
                    return;
                }
            }

            // The cell still holds this key's pixels, because taking a cell for another key
            // removes this mapping, so a fresh sprite is cut from it without loading again.
            if (urlInAltasDic.ContainsKey(urlOrOther))
            {
                int index = urlInAltasDic[urlOrOther];
                Sprite result = GetSpriteFromAltas(index);
                spritesInAltas[index].Target = result;
                if(!urlToSprite.ContainsKey(urlOrOther))
                {
                    urlToSprite[urlOrOther] = new WeakReference(result);
                }else
                {
                    urlToSprite[urlOrOther].Target = result;
                }
                if (actionDic[urlOrOther].onDone != null)
                {
                    actionDic[urlOrOther].onDone(spritesInAltas[index].Target as Sprite);
                }
                actionDic[urlOrOther].Clear();
            }
            else if(!actionSet.Contains(urlOrOther))
            {
                actionSet.Add(urlOrOther);
                var shouldSaveInLocal = false;//判断是否需要保存到本地
                // The local file name is the MD5 of the key plus ".jpg", so each key maps to
                // exactly one cached file.
                String path = Singleton<FileDirectory>.Instance.headImgPath + UrlToLocalFileName(urlOrOther);
                String ru;
                if (Singleton<FileAsynOperater>.Instance.FileExist(path))
                {
                    ru = "file:///" + path;
                }
                else
                {
                    ru = urlOrOther;
                    shouldSaveInLocal = true;
                }
                // In the Windows editor the key is always loaded directly, bypassing the local
                // copy, while shouldSaveInLocal keeps the value set above.
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    ru = urlOrOther;
                }
                EasyWWW.Load(ru, (texture) =>
                 {
                     int inWidth;
                     int inHeight;
                     // The size keeps the aspect ratio within 64x64, e.g. a 200x100 image becomes
                     // 64x32; in the Windows editor it is forced to 64x64.
                     TextureTool.CalculationWidthAndHeight(texture.width, texture.height, 64, 64, out inWidth, out inHeight);
                     if (Application.platform == RuntimePlatform.WindowsEditor)
                     {
                         inWidth = 64;
                         inHeight = 64;
                     }
                     Texture2D t2 = texture.ScaleTexture(inWidth, inHeight);
                     int index;
                     Sprite result = WriteImageInAltas(t2, out index);
                     if (index != -1)
                     {
                         // The cell may have belonged to another key; that key's mapping is
                         // dropped so it reloads instead of reading these pixels.
                         if (indexInAltasDic.ContainsKey(index))
                         {
                             urlInAltasDic.Remove(indexInAltasDic[index]);
                             indexInAltasDic.Remove(index);
                         }
                         urlInAltasDic[urlOrOther] = index;
                         indexInAltasDic[index] = urlOrOther;
                     }
                     if (!urlToSprite.ContainsKey(urlOrOther))
                     {
                         urlToSprite[urlOrOther] = new WeakReference(result);
                     }
                     else
                     {
                         urlToSprite[urlOrOther].Target = result;
                     }
                     if (actionDic[urlOrOther].onDone != null)
                     {
                         actionDic[urlOrOther].onDone(result);
                     }
                     actionDic[urlOrOther].Clear();
                     // The scaled image, not the original download, is saved as JPG, and only when
                     // it was not already read from the local file.
                     if (shouldSaveInLocal)
                     {
                         Singleton<FileAsynOperater>.Instance.WriteFile(path, t2.EncodeToJPG());
                     }
                     // Clearing the in-flight mark last lets a later request start a new load once
                     // the sprite and its cell are gone.
                     actionSet.Remove(urlOrOther);
                 },
                (error) =>
                {
                    // On failure nothing is cached, so the next request for the key tries again.
                    if (actionDic[urlOrOther].onFail != null)
                    {
                        actionDic[urlOrOther].onFail(error);
                    }
                    actionDic[urlOrOther].Clear();
                    actionSet.Remove(urlOrOther);
                });
            }
        }
        #endregion

        #region private

        private void OnLoadHeadImgDone(WWW www)
        {
            Texture2D t2 = www.texture;
        }

        private string UrlToLocalFileName(string url)
        {
            return CreateMD5.StrToMD5(url) + ".jpg";
        }
        #endregion
    }
}
