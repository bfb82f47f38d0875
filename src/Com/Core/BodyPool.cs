/*
 * Static pools of snake body segments and wear objects, built from prefab templates registered per
 * uuid with SetClone. A template must be registered before InitBody, GetBody or GetWear can create
 * anything for that uuid; otherwise an error is logged and null comes back. ReturnBody hides a
 * body and pushes it onto a per-uuid stack, and GetBody pops from that stack or creates a new
 * body. Wears share one queue for all uuids. ClearBody destroys whatever is pooled, but not
 * objects that are in use.
 */
using Com.Game.Data;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Core
{
    public class BodyPool
    {
        /// <summary>
        /// Counts bodies pushed by ReturnBody minus those popped by GetBody; bodies created
        /// directly by NewABody inside GetBody do not change it.
        /// </summary>
        public static int freeBodyCount = 0;//可重用身体数量

        /// <summary>
        /// 精灵集合
        /// key 精灵名
        /// value 精灵
        /// </summary>
        private static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// 预制克隆
        /// key 克隆文件标识
        /// value 克隆对象
        /// </summary>
        private static Dictionary<ulong, GameObject> clones = new Dictionary<ulong, GameObject>();
        /// <summary>
        /// 惰性克隆池
        /// key 克隆文件url
        /// value 克隆池
        /// </summary>
        private static Dictionary<ulong, Stack<BodyInfo>> pools = new Dictionary<ulong, Stack<BodyInfo>>();

        
        private static Queue<WearInfo> wearPools = new Queue<WearInfo>();

		public static void SetSprite(string name,Sprite sp){
			// On a duplicate name the error is logged and the sprite stored first is kept.
			if (sprites.ContainsKey(name)) {
				OutLog.Error (null, "ERROR:have contain sprite=" + name);
			} else {
				sprites [name] = sp;
			}
		}

		public static Sprite GetSprite(string name){
			if (sprites.ContainsKey (name))
				return sprites [name];
			else
				return null;
		}

		public static bool ContainClone(ulong uuid){
			return clones.ContainsKey (uuid);
		}
		/// <summary>
		/// 设置body克隆预置
		/// </summary>
		/// <param name="uuid">Url</param>
		/// <param name="clone">预制</param>
		public static void SetClone(ulong uuid, GameObject clone)
		{
			// The template is hidden before it is stored and is only ever cloned, never handed
			// out. Registering a uuid again replaces the old template.
			EntityUtils.HideObjByPos (clone);
			clones[uuid] = clone;

		}

		/// <summary>
		/// Prefills the uuid's stack with count bodies, each created with index i and cfg.startNum
		/// as the sprite index. If no template is registered, NewABody returns null, ReturnBody
		/// ignores it, and nothing is pooled.
		/// </summary>
		public static void InitBody(ulong uuid, Transform parent, Com.Data.TPlayer cfg, int count = 250)
		{
            // In battle nothing is prefilled, so GetBody creates bodies on demand instead.
            if (World.isInBattle) return;//战斗状态不生成身体资源

			for (int i = 0; i < count; i++) {
				ReturnBody(NewABody (uuid, parent, i, cfg.startNum, cfg.spriteName));
			}
		}

		/// <summary>
		/// 回收蛇身体
		/// </summary>
		/// <param name="body"></param>
		public static void ReturnBody(BodyInfo body)
		{
			// A body whose Transform was destroyed compares equal to null in Unity, so such a body
			// is dropped and not counted.
			if (body == null || body.body == null) return;
			freeBodyCount++;
			EntityUtils.HideObjByPos (body.body);
			EntityUtils.HideObjByPos (body.lightGo);
			// The stack is created the first time a body with that uuid comes back. Because it is
			// LIFO, the body returned most recently is handed out first.
			if (pools.ContainsKey(body.uuid))
			{
				pools[body.uuid].Push(body);
			}
			else
			{
				pools[body.uuid] = new Stack<BodyInfo>();
				pools[body.uuid].Push(body);
			}
		}

		public static void ReturnWear(WearInfo wear)
		{
			EntityUtils.HideObjByPos (wear.wear);
			// Reparents the wear under World.bodyFree so it no longer follows the body it was
			// attached to.
			wear.wear.parent = World.bodyFree;
			wearPools.Enqueue (wear);
		}

		/// <summary>
		/// Destroying a body's root GameObject also removes its "shine" child. Pooled bodies and
		/// wears are destroyed, then both pools are emptied.
		/// </summary>
		public static void ClearBody()
		{
			foreach (var item in pools) {
				foreach (var it in item.Value) {
					GameObject.Destroy (it.body.gameObject);
				}
				item.Value.Clear ();
			}
			pools.Clear ();

			foreach (var item in wearPools) {
				GameObject.Destroy (item.wear.gameObject);
			}
			wearPools.Clear ();
		}

		/// <summary>
		/// 获取一个蛇身体资源
		/// </summary>
		/// <param name="uuid">蛇资源标识</param>
		/// <param name="index">蛇所在的索引</param>
		/// <param name="parent">蛇父节点</param>
		/// <returns></returns>
		public static BodyInfo GetBody(ulong uuid, int index, int spriteIndex, string shineName, string altasName, Transform parent)
		{
			BodyInfo n = null;
			// A reused body keeps its original parent, because the parent argument only applies
			// when NewABody creates a body. Its color is reset to white and its sprite is reloaded
			// from the atlas.
			if (pools.ContainsKey(uuid) && pools[uuid].Count > 0)  {
				n = pools [uuid].Pop ();

				n.renderer.color = SnakeController.whiteColor;
				n.renderer.sprite = SpriteManager.Instance.GetSnakeSprite (altasName, spriteIndex);
				freeBodyCount--;

			}else {
                n = NewABody(uuid, parent, index, spriteIndex, altasName);
                if (n == null) return null;

			}
            
			// These are written on both paths, so a body taken from the pool gets its new index.
			n.uuid = uuid;
			n.index = index;
			// The glow is hidden again, and its material and sprite are reassigned on every call,
			// so nothing shown from the previous use carries over.
			if (n.light != null) {
                EntityUtils.HideObjByPos(n.lightGo);
                n.light.material = SnakeController.blendMaterial;
				n.light.sprite = SpriteManager.Instance.GetSprite (shineName);
			}

			return n;
		}

		/// <summary>
		/// Clones the uuid's template under parent, hidden. The prefab must have a child named
		/// "shine" with a SpriteRenderer, which becomes the glow. Speed is taken from
		/// World.cfg.SnakeSpeed(false, false).
		/// </summary>
		private static BodyInfo NewABody(ulong uuid, Transform parent, int index, int spriteIndex, string altasName)
		{
			GameObject go ;
			BodyInfo info ;
			if (clones.ContainsKey(uuid)) {
				go = GameObject.Instantiate (clones [uuid]);
				go.transform.parent = parent;
                EntityUtils.HideObjByPos(go);
			}else {
				OutLog.Error (null,"GetBody,clones don't contains,url=" + uuid);
				return null;
			}

			SpriteRenderer sr = go.GetComponent<SpriteRenderer> ();
			sr.sprite = SpriteManager.Instance.GetSnakeSprite (altasName, spriteIndex);

            info = new BodyInfo(index, go.transform, sr, World.cfg.SnakeSpeed(false, false));
			info.light = go.transform.Find ("shine").GetComponent<SpriteRenderer> ();
            info.lightGo = info.light.gameObject;
            EntityUtils.HideObjByPos(info.lightGo);
			info.uuid = uuid;
			return info;
		}

		/// <summary>
		/// Wears come from one queue no matter the uuid, so a reused wear may have been cloned from
		/// a different template; only its color and sprite are reset. A newly created wear is not
		/// parented here. Both paths end with the wear shown.
		/// </summary>
		public static WearInfo GetWear(ulong uuid, string spriteName, string altasName)
		{
			WearInfo n;
			if (wearPools.Count > 0) {
				n = wearPools.Dequeue ();
				n.renderer.color = SnakeController.whiteColor;
				n.renderer.sprite = SpriteManager.Instance.GetSprite (spriteName);
			} else {
				GameObject go ;
				if (clones.ContainsKey(uuid)) {
					go = GameObject.Instantiate (clones [uuid]);
				}else {
					OutLog.Error (null,"GetBody,clones don't contains,url=" + uuid);
					return null;
				}
				SpriteRenderer sr = go.GetComponent<SpriteRenderer> ();
				sr.sprite = SpriteManager.Instance.GetSprite (spriteName);
				n = new WearInfo(go.transform,sr);
			}

			EntityUtils.ActiveByPos (n.wear,true);

			return n;
		}
    }

}
