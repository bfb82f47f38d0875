/*
 * Turns the snake entity into a free-moving camera anchor. EnterWorld marks resources as loaded
 * and schedules InitPrefab once, 500 ms later. InitPrefab creates a tiny sphere and attaches a
 * FreeViewController. It routes the joystick arrow event to that controller's MoveByFace, replaces
 * the directional event with an empty handler, places the head and points the camera at
 * World.myself.head.
 */
using System;
using UnityEngine;
using Com.Data;

namespace Com.Core
{
    public class EntityFree : EntitySnake
    {

        public override void EnterWorld()
        {
            isLoadedRes = true;
            name = "自由视角";
            TimerHeap.AddTimer(500, 0, () => { InitPrefab(); });
        }

        private void InitPrefab()
        {
            if (GameObject == null) GameObject = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            UnityEngine.Object.DontDestroyOnLoad(GameObject);
            GameObject.name = "FreeView";
            // Shrinks the sphere to a thousandth of unit size, which still leaves a transform for
            // the head and the camera to use.
            GameObject.transform.localScale = Vector3.one / 1000;
            controller = GameObject.AddComponent<FreeViewController>();
            controller.currFace = 90;
            UIJoyStick.arrowEvtDir = ((controller as FreeViewController).MoveByFace);
            UIJoyStick.evtDir = (face =>
            {
            });
            controller.snake = this;
            head = GameObject.transform;
            head.position = new Vector3(posX, posY, 0);
            canStartMove = true;
            Pos(posX, posY);
            isInScreen = true;
            CheckVisible();
            if (MainCamera.Instance != null)
            {
                MainCamera.Instance.target = World.myself.head;
            }
            SceneManager.Instance.LoadedMapCheckCloseLoadingView();
        }
    }
}
