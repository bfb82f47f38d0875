/*
 * Shows a flower model under a given parent transform. SetFlower stores the scale, rotation and
 * watering options, builds the bundle path from id and status, and calls EnterWorld, which loads
 * the prefab through the inherited loading path. When the load finishes, the overridden callback
 * parents and layers the instance and applies either a fixed scale or a timer-driven scale
 * animation. It then rotates the parent, finds the flower and flower_water children, and passes
 * the grow flag to the FlowerController that AddScript attached. The callback reads the stored
 * fields, so they are set before EnterWorld runs.
 */
using UnityEngine;

namespace Com.Core {
    public class EntityFlower : EntityParent {
		private bool _isRotate = false;
		private bool _isGrow = false;
		private bool _isInit = false;
		private bool _isSetScale = false;
        
		private float _flowerFromScale = 1;
		private float _flowerToScale = 1;

		private bool _flowerIsLevelUp;
		private bool _flowerIsNeedWater;

		private Transform _parent;
		private GameObject _flower;
		private GameObject _flower_water;

		private static GameObject clone = null;
		private FlowerController controller;

		public EntityFlower(Transform parent) {
			type = EntityType.Flower;
			_parent = parent;
		}

		/// <summary>
		/// Status 0 marks the flower for the Y-axis turn and is loaded as status 6; for example, id
		/// 3 with status 0 gives Flower/Flower03_06.assetbundle. All options are stored before
		/// EnterWorld because the load callback can run synchronously inside it.
		/// </summary>
		public void SetFlower(int id, uint status, bool isGrow, 
			float fromscale = 1, float toscale = 1, bool isLevelUp = false, bool isNeedWater = false) {

			_isRotate = status == 0;
			_flowerFromScale = fromscale;
			_flowerToScale = toscale;
			_flowerIsLevelUp = isLevelUp;
			_flowerIsNeedWater = isNeedWater;
			if (status == 0) status = 6;
			modeUrl = "Flower/Flower0" + id + "_0" + status + ".assetbundle";
			_isGrow = isGrow;
			EnterWorld();
		}

        #region 放大动画

        /// <summary>
        /// Steps the scale linearly from the start to the target over 101 timer ticks. For example,
        /// 1 to 2 gives 1.5 at count 50 and exactly 2 at count 100. With level-up set, the start is
        /// replaced by the target, so every step writes the target scale.
        /// </summary>
        private void SetScale() {
            float fromScale = _flowerFromScale, toScale = _flowerToScale;
            var isLevelUp = _flowerIsLevelUp; float scale = 1; float count = 0;
            if (fromScale == toScale) GameObject.transform.localScale = new Vector3(fromScale, fromScale, fromScale);
            else {
                if (isLevelUp) fromScale = toScale;
                uint timerId = 0;
                // The lambda captures timerId so the callback can remove its own timer after the
                // last step.
                timerId = TimerHeap.AddTimer(0, 30, () => {
                    // Past 100 steps it resets the stored scale and level-up flag and removes
                    // itself.
                    if (count > 100) {//这里调整是否需要播放动画（次数）
                        _flowerIsLevelUp = false;
                        _flowerFromScale = _flowerToScale;
                        TimerHeap.DelTimer(timerId);
                    } else {
                        scale = fromScale + (toScale - fromScale) / 100 * count;
                        // The instance can be destroyed by LeaveWorld while the timer is still
                        // running, so each step checks it first.
                        if (GameObject != null) GameObject.transform.localScale = new Vector3(scale, scale, scale);
                        count += 1;
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// The two children are toggled opposite each other: true shows flower and hides
        /// flower_water, and false does the reverse. Before the prefab has loaded, both are null
        /// and nothing changes.
        /// </summary>
        public void SetWater(bool isNeedWater) {

			if (_flower != null) _flower.SetActive(isNeedWater);
			if (_flower_water != null) _flower_water.SetActive(!isNeedWater);
		}

		protected override void AddScript() {
			controller = NGUITools.AddMissingComponent<FlowerController> (GameObject);
		}

		/// <summary>
		/// The entity is marked as leaving before the destroy, so a load callback that arrives
		/// later cleans up instead of building the model.
		/// </summary>
		public override void LeaveWorld() {
			isLeaveWorld = true;
			if (GameObject != null) {
				NGUITools.RemoveComponent<FlowerController> (GameObject);
				GameObject.Destroy (GameObject);
			}
        }

		protected override void LoadRes(string url) {
			// When a prefab is held in clone, loading is skipped and the callback runs at once
			// with it.
			if (clone != null) {
				LoadResFinishCallback (clone);
			} else {
				base.LoadRes (url);
			}
		}

		protected override void LoadResFinishCallback(GameObject prefab) {
			base.LoadResFinishCallback (prefab);

			// The base callback leaves GameObject unset when the entity has left or instantiation
			// fails.
			if (GameObject == null) return;
			_isInit = true;
			GameObject.transform.parent = _parent;
			UIUtils.SetLayer(GameObject, ViewLayer.UIModel);

            if (_flowerFromScale == _flowerToScale) GameObject.transform.localScale = new Vector3(_flowerFromScale, _flowerFromScale, _flowerFromScale);
            else SetScale();
			GameObject.transform.localPosition = Vector3.zero;
			// The rotation is applied to the parent and adds to any rotation it already has, so
			// each completed load turns it again.
			if (_isRotate) _parent.transform.Rotate (new Vector3(0f, 180f ,0f));
			else _parent.transform.Rotate (new Vector3(0f, 0f ,180f));

			// Both children must exist in the prefab, because a missing one makes the .gameObject
			// access throw.
			_flower = GameObject.transform.FindChild ("flower").gameObject;
			_flower_water = GameObject.transform.FindChild ("flower_water").gameObject;

			SetWater (_flowerIsNeedWater);

			// AddScript set controller during the base callback, so it is available here.
			controller.SetState (_isGrow);
		}
	}
}
