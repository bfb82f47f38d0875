/*
 * Drives a camera that follows a target, which is the local player's head when one exists. Each
 * LateUpdate it clamps the followed point to map bounds and orbits around it by the configured X
 * and Y angles. Start loads distance and angles from World.cfg and bounds from the scene map, then
 * publishes the visible world width and height to World. UpdateCameraSize later changes the
 * orthographic size, refreshes those extents and rescales the map background. Full-screen UI
 * events hide and show the whole camera object, which also stops the following while it is hidden.
 */
using UnityEngine;
using DORVOZA.Common;

namespace Com.Core
{
    public class MainCamera : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so it is null until this component has started.
        /// </summary>
        public static MainCamera Instance;
        public Camera mainCamera;              //主摄像机
        public Transform target;               //跟踪的对象
        public Vector3 traceTargetPos = Vector3.one;
        /// <summary>
        /// Used both as the orbit distance behind the target and, in free view, as the smallest
        /// size UpdateCameraSize accepts.
        /// </summary>
        public float m_distance = 6;			  //与目标点的距离
        public float m_rotationX = 70;			//摄像机绕X轴旋转
        public float m_rotationY = 0f;
        public float maxDistance = 60f;
        private const float carameSpeed = 0.2f;
        /// <summary>
        /// Stays 0 until UpdateCameraSize applies a size, so the first call with any non-zero size
        /// takes effect.
        /// </summary>
        private float lastSize;

        public float minMapX = 0.6f, maxMapX = 5f;
        public float minMapY = 1f, maxMapY = 2.3f;

        public bool IsMinSize, IsMaxSize;

        // Use this for initialization
        void Start()
        {
            Instance = this;
            mainCamera = GetComponent<Camera>();
            mainCamera.farClipPlane = 100;
            mainCamera.nearClipPlane = -100;

            // Bounds are read before the config values; if the scene has no map yet, the field
            // defaults declared above remain in force.
            UpdateMapBound();
            m_distance = World.cfg.cameraDistance;
            m_rotationX = World.cfg.cameraRotationX;
            m_rotationY = World.cfg.cameraRotationY;

            mainCamera.orthographicSize = m_distance;
            if (World.myself != null && World.myself.head != null)
            {
                target = World.myself.head;
            }

            //UI界面监听
            EventDispatcher.AddEventListener(UIEvent.OpenFullUI, EventOpenFullUI);
            EventDispatcher.AddEventListener(UIEvent.CloseFullUI, EventCloseFullUI);
            // Covers a full-screen UI that was already open before this listener was registered.
            if (ViewManager.IsOpenFullUI())
                EventOpenFullUI();

			// Corner-to-corner world distance of the current view; UpdateCameraSize repeats this
			// calculation whenever the size changes.
			Vector3 leftWorldPos = mainCamera.ScreenToWorldPoint(new Vector2(0, 0));
			Vector3 rightWorldPos = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
			World.mainCameraScreenWidth = Mathf.Abs(leftWorldPos.x - rightWorldPos.x);
			World.mainCameraScreenHeight = Mathf.Abs(leftWorldPos.y - rightWorldPos.y);
        }

        private void EventOpenFullUI()
        {
            // Deactivating the object stops LateUpdate, so the camera stops tracking until
            // CloseFullUI; the listeners stay registered because they are removed only in
            // OnDestroy.
            gameObject.SetActive(false);
        }

        private void EventCloseFullUI()
        {
            gameObject.SetActive(true);
        }

        void OnDestroy()
        {
            EventDispatcher.RemoveEventListener(UIEvent.OpenFullUI, EventOpenFullUI);
            EventDispatcher.RemoveEventListener(UIEvent.CloseFullUI, EventCloseFullUI);
        }

        public void UpdateMapBound()
        {
            if (SceneManager.Instance.tmap != null)
            {
                minMapX = SceneManager.Instance.tmap.minCameraX;
                maxMapX = SceneManager.Instance.tmap.maxCameraX;
                minMapY = SceneManager.Instance.tmap.minCameraY;
                maxMapY = SceneManager.Instance.tmap.maxCameraY;
            }
        }

        public float LastSize
        {
            get { return lastSize; }
        }

        public void UpdateCameraSize(float size)
        {
			// Sizes outside m_distance..maxDistance are refused only in free view: with 6 and 60,
			// a request of 70 sets IsMaxSize and leaves the size unchanged, while outside free
			// view 70 is applied.
			if (Singleton<WatchManager>.Instance.IsFreeView && (size < m_distance || size > maxDistance))
			{
				if (size < m_distance)
					IsMinSize = true;
				if (size > maxDistance)
					IsMaxSize = true;
			}
			else if (lastSize != size)
            {
                mainCamera.orthographicSize = size;
                lastSize = size;
                Vector3 leftWorldPos = mainCamera.ScreenToWorldPoint(new Vector2(0, 0));
                Vector3 rightWorldPos = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
                World.mainCameraScreenWidth = Mathf.Abs(leftWorldPos.x - rightWorldPos.x);
                World.mainCameraScreenHeight = Mathf.Abs(leftWorldPos.y - rightWorldPos.y);
                IsMinSize = false;
                IsMaxSize = false;

                Singleton<MapBgManager>.Instance.UpdateBgScale(size);
            }
        }

        void LateUpdate()
        {
            LockSight();
        }

        void LockSight()
        {
            if (transform == null)
                return;
            if (target == null)
                return;

            traceTargetPos.x = target.position.x;
            traceTargetPos.y = target.position.y;
            traceTargetPos.z = target.position.z;
            // Only X and Y are clamped; Z is copied as is. Example: a target at x 7 with maxMapX 5
            // gives a followed x of 5, so the view stops at the map edge.
            if (target.position.x < minMapX)
            {
                traceTargetPos.x = minMapX;
            }

            if (target.position.x > maxMapX)
            {
                traceTargetPos.x = maxMapX;
            }

            if (target.position.y < minMapY)
            {
                traceTargetPos.y = minMapY;
            }

            if (target.position.y > maxMapY)
            {
                traceTargetPos.y = maxMapY;
            }

            // Steps back along world -Z by m_distance, looks at the point, then orbits about it
            // around world X by m_rotationX and afterwards world Y by m_rotationY; swapping the
            // two rotations changes the result.
            Vector3 res = traceTargetPos - Vector3.forward * m_distance;
            transform.position = res;
            transform.LookAt(traceTargetPos);
            transform.RotateAround(
                traceTargetPos,
                new Vector3(1, 0, 0),
                m_rotationX);
            transform.RotateAround(
                traceTargetPos,
                new Vector3(0, 1, 0),
                m_rotationY);

            // The background receives the position before rotation, not the final camera position.
            Singleton<MapBgManager>.Instance.UpdateBgPos(res);
        }
    }
}
