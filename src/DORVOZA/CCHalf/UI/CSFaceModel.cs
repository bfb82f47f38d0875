/*
 * Keeps one shared face atlas, set by either Init overload, and looks up sprite names in it by
 * index.
 */
using UnityEngine;

using DORVOZA.Common;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.UI;
using DORVOZA.CCHalf.Util;

namespace DORVOZA.CCHalf.UI
{
    public class CSFaceModel
    {
        public static readonly CSFaceModel Instance = new CSFaceModel();
        public UIAtlas atlas { get; private set; }

        public static void Init(GameObject face)
        {
            Instance.atlas = face.GetComponent<UIAtlas>();
        }

        public static void Init(UIAtlas face)
        {
            Instance.atlas = face;
        }

        public string GetFace(int index)
        {
            BetterList<string> spriteList = atlas.GetListOfSprites();
            // Indexes outside 0 to size-1 give null; with 12 sprites, both 12 and -1 return null.
            if (index < spriteList.size && index >= 0)
                return spriteList[index];
            else
                return null;
        }
    }
}
