/*
 * Holds a friend's display name, sex and icon URL, and loads the icon as a sprite through
 * HeadImgMgr's shared instance, which passes it to the caller's callback.
 */
namespace DORVOZA.Common
{
    public class FriendData : ISelectableOnUI
    {
        public string name { get; set; }
        public SexType sex { get; set; }
        public string iconUrl { get; set; }
        
        public void GetIcon(System.Action<UnityEngine.Sprite> callback)
        {
            HeadImgMgr.Instance.GetSprite(iconUrl, callback);
        }
    }
}
