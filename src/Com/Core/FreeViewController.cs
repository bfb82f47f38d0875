/*
 * Drives a free-roaming camera rig for spectating. Each frame, Update pans this transform with a
 * one-finger drag and zooms MainCamera with a two-finger pinch, or with the A/Z keys and the watch
 * view's up/down buttons. It then recomputes World's visible screen rectangle. Gesture start
 * points and the starting camera size are kept in fields, so each gesture is measured from where
 * it began rather than from the previous frame.
 */
using UnityEngine;

namespace Com.Core
{
	public class FreeViewController : SnakeController
	{
		const float moveDefaultSpeed = 0.2f;
		const float hPercent = 0.2f;
		const float vPercent = 0.3f;
		const float moveParam = 1f / 350;

		void Awake()
		{
		}

        float heightSpeed;
        bool hasMove = false;
        float moveSpeed = moveDefaultSpeed;
		Vector3 mouseStartPos;
		Vector3 myStartPos;
		Vector3 secondStartPos;
		float currentSize;
		int touchFirstFinger;
		bool isTouchEnd;
		float lastTime;

		void Update()
		{
			lastTime = Time.time;
			// The edge-scroll step scales with camera size: LastSize 6 keeps it at 0.2, and
			// LastSize 12 makes it 0.4.
			moveSpeed = moveDefaultSpeed * MainCamera.Instance.LastSize / 6;
            hasMove = false;

			if (Input.touchCount > 0)
			{
				if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
				{
					mouseStartPos = Input.GetTouch(0).position;
					myStartPos = transform.position;
					// A new single touch re-arms dragging. isTouchEnd is set below once any finger
					// lifts, so the finger left over from a pinch does not drag from a stale start
					// point.
					isTouchEnd = false;
				}
				if (!isTouchEnd && Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					SetPosition(Input.GetTouch(0).position);
				}
				if (Input.touchCount == 2)
				{
					// Whichever finger just went down becomes the second point. The pair is stored
					// in a fixed order, together with the camera size at the start of the pinch.
					if (Input.GetTouch(1).phase == TouchPhase.Began)
					{
						mouseStartPos = Input.GetTouch(0).position;
						secondStartPos = Input.GetTouch(1).position;
						currentSize = MainCamera.Instance.LastSize;
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						mouseStartPos = Input.GetTouch(1).position;
						secondStartPos = Input.GetTouch(0).position;
						currentSize = MainCamera.Instance.LastSize;
					}
					// The rate is start spread divided by current spread. Fingers moving from 200
					// px to 400 px apart give 0.5, which halves the camera size and zooms in.
					float rate = MathUtils.Distance(mouseStartPos, secondStartPos)
					               / MathUtils.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
					MainCamera.Instance.UpdateCameraSize(currentSize * rate);
				}
				for (int i = 0; i < Input.touchCount; i++)
				{
					if (Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						isTouchEnd = true;
						break;
					}
				}
			}

			if (Input.GetKey(KeyCode.A) || WatchUIView.Instance.IsFreeViewUpPress)
			{
				MainCamera.Instance.UpdateCameraSize(MainCamera.Instance.LastSize * 1.01F);
				hasMove = true;
			}
			if (Input.GetKey(KeyCode.Z) || WatchUIView.Instance.IsFreeViewDownPress)
			{
				MainCamera.Instance.UpdateCameraSize(MainCamera.Instance.LastSize * 0.99F);
				hasMove = true;
			}

			UpdateScreenRect();
		}

		void SetPosition(Vector3 currentTouchPos)
		{
			// The finger offset is subtracted, so the scene follows the finger. At LastSize 6, a
			// 350 px drag shifts the view 6 world units.
			transform.position = myStartPos - (currentTouchPos - mouseStartPos) * MainCamera.Instance.LastSize * moveParam;
		}

		public void MoveByFace(Vector2 direction, float r)
		{
		}
		void CheckMove(Vector3 touchPosition)
		{
			// With Screen.width 1000 the left band is 200 px wide. A touch at x = 100 moves left
			// by moveSpeed * 2 * 100 / 200 = moveSpeed, and a touch at the very edge moves 2 *
			// moveSpeed.
			if (touchPosition.x < Screen.width * hPercent)
			{
				transform.Translate(-moveSpeed * 2 * (Screen.width * hPercent - touchPosition.x) / (Screen.width * hPercent), 0f, 0f);
			}
			if (touchPosition.x > Screen.width * (1 - hPercent))
			{
				transform.Translate(moveSpeed * 2 * (touchPosition.x - Screen.width * (1 - hPercent)) / (Screen.width * hPercent), 0f, 0f);
			}
			if (touchPosition.y < Screen.height * vPercent)
			{
				transform.Translate(0f, -moveSpeed * 2 * (Screen.height * vPercent - touchPosition.y) / (Screen.height * vPercent), 0f);
			}
			if (touchPosition.y > Screen.height * (1 - vPercent))
			{
				transform.Translate(0f, moveSpeed * 2 * (touchPosition.y - Screen.height * (1 - vPercent)) / (Screen.height * vPercent), 0f);
			}
		}
        private void UpdateScreenRect()
        {
            // The rectangle is centred on the player's snake with a 0.7 factor. Without a head,
            // the previous bounds stay.
            if (World.myself.head == null) return;
            World.mainCameraScreenMinX = World.myself.pos.x - World.mainCameraScreenWidth * 0.7f;
            World.mainCameraScreenMaxX = World.myself.pos.x + World.mainCameraScreenWidth * 0.7f;
            World.mainCameraScreenMinY = World.myself.pos.y - World.mainCameraScreenHeight * 0.7f;
            World.mainCameraScreenMaxY = World.myself.pos.y + World.mainCameraScreenHeight * 0.7f;
        }
    }
}
