/*
 * Exposes the shared HeadSpriteMgr singleton through the ISpriteMgr interface.
 */
using UnityEngine;

namespace DORVOZA.Common
{
    public static class HeadImgMgr
    {
        public static ISpriteMgr Instance = Singleton<HeadSpriteMgr>.Instance;
    }
}
