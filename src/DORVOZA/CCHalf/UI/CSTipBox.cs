/*
 * Shows short tips one at a time from a ten-slot circular queue, fading each in over 0.3 s,
 * holding it for 1.4 s and fading it out over 0.3 s. ShowTip adds tips to the queue. Update must
 * be called every frame: it takes the next tip when nothing is on screen and sets the alpha from
 * the accumulated frame time.
 */
namespace DORVOZA.CCHalf.UI
{
    public class CSTipBox
    {
        private UnityEngine.GameObject gameObject;
        private UnityEngine.Transform transform;
        
        #region component
        private UISprite sp_Tip;
        private UILabel lb_Tip;
        #endregion
        
        private bool isShow;
        private float timeAccumulator;
        /// <summary>
        /// Ring buffer: startIndex is the oldest entry and cacheCnt the number of queued tips.
        /// </summary>
        private string[] tipCache;
        private int startIndex;
        private int cacheCnt;
        private string tipStr;

        private float fadeTime = 0.3f;
        private float showTime = 1.4f;

        public CSTipBox(UnityEngine.GameObject go)
        {
            gameObject = go;
            transform = go.transform;
            Init();
        }

        private void Init()
        {
            sp_Tip = transform.GetComponent<UISprite>();
            lb_Tip = transform.Find("TipText").GetComponent<UILabel>();
             
            tipCache = new string[10];
            startIndex = 0;
            cacheCnt = 0;

            isShow = false;
            timeAccumulator = 0;
            gameObject.SetActive(false);
        }

        public void ShowTip(string tip)
        {
            // A full queue drops new tips rather than overwriting old ones.
            if (cacheCnt >= tipCache.Length)    // 缓存区已达到最大值，忽略该提示
                return;

            // Empty tips, the tip now on screen and tips already queued are skipped, so repeats
            // collapse into one showing.
            if (!string.IsNullOrEmpty(tip) && tipStr != tip)    // 缓存有效的提示
            {
                for (int i = 0; i < cacheCnt; i++)
                {
                    if (tipCache[(startIndex + i) % tipCache.Length] == tip)
                        return;
                }

                // The write slot wraps around: with startIndex 8 and 3 tips queued, the new tip
                // goes to (8+3)%10 = 1.
                tipCache[(startIndex + cacheCnt) % tipCache.Length] = tip;
                cacheCnt++;
            }
        }

        public void Update()
        {
            if (cacheCnt > 0 && !isShow)
            {
                // 读取缓存中第一条数据
                tipStr = tipCache[startIndex];
                lb_Tip.text = tipStr;
                sp_Tip.alpha = 0f;
                gameObject.SetActive(true);
                isShow = true;

                startIndex = (startIndex + 1) % tipCache.Length;
                cacheCnt--;
            }

            if (isShow)
            {
                timeAccumulator += UnityEngine.Time.deltaTime;
                if (timeAccumulator < fadeTime)
                {
                    // Alpha ramps from 0 to 1 over the first 0.3 s; at 0.15 s it is 0.5.
                    sp_Tip.alpha = timeAccumulator / fadeTime;
                }
                else if (timeAccumulator < fadeTime + showTime)
                {
                    sp_Tip.alpha = 1f;
                }
                else if (timeAccumulator < 2 * fadeTime + showTime)
                {
                    // The fade-out mirrors the fade-in: at 1.85 s alpha is (2.0 - 1.85) / 0.3 =
                    // 0.5.
                    sp_Tip.alpha = (2 * fadeTime + showTime - timeAccumulator) / fadeTime;
                }
                else
                {
                    ForceBreak();
                }
            }
        }

        /// <summary>
        /// Ends the current tip at once; the next queued tip starts on the following Update.
        /// </summary>
        public void ForceBreak()
        {
            isShow = false;
            gameObject.SetActive(false);
            timeAccumulator = 0;
            tipStr = null;
        }

        public void Clear()
        {
            ForceBreak();
            tipCache = null;
        }
    }
}
