/*
 * A base entity that holds the identity, position, stats and state shared by game objects, plus
 * the model loading pipeline. EnterWorld or UpdateRes passes modeUrl to LoadRes, which loads
 * asynchronously through AssetManager when asset bundles are enabled and synchronously through
 * ResManager otherwise. Both routes end in LoadResFinishCallback, which replaces any existing
 * instance, positions it, and then calls the AddScript and InitAfterScript hooks in that order.
 * LeaveWorld and the callback share isLeaveWorld, so a load that finishes after departure leaves
 * no model behind.
 */
using UnityEngine;

namespace Com.Core {
    public class EntityParent {
		public Transform head, body, wear, wing;
		public GameObject headObj, bodyObj, wearObj;

		/// <summary>
		/// Subclass constructors run after this one, so they can replace the Parent type, as the
		/// flower does.
		/// </summary>
		public EntityParent() {
			type = EntityType.Parent;
		}

		public virtual void MoveTo(Vector3 target) { }

		public virtual void MoveToByDirection(Vector3 direction) { }

		public virtual void UpdateBillboardPos() { }

		public virtual void SpeedUp(bool isUp) { }
		public virtual void Dead() { }

		public virtual void Relive() { }

		public virtual void Idle() { }
		public virtual void Run() { }
		public virtual void Protected(uint timestamp) { }

		/// <summary>
		/// Clears isFree; an override that skips the base call leaves the flag set.
		/// </summary>
		public virtual void ResetState() { 
			isFree = false; 
		}

		protected virtual void AddScript() { }

		protected virtual void InitAfterScript() { }

		public virtual void Update() { }

		public virtual void Destroy() { }

		public virtual void EnterWorld() {
            // A null or empty url only logs an error, and no load starts.
            if (string.IsNullOrEmpty(modeUrl)) {
                OutLog.Error(this, "model url is null:type=" + type + ",id=" + id);
            }
            else LoadRes(modeUrl);
		}

		/// <summary>
		/// Setting isLeaveWorld first makes any pending load callback discard its result.
		/// </summary>
		public virtual void LeaveWorld() {
			isLeaveWorld = true;
			if (GameObject != null) {
				GameObject.Destroy (GameObject);
			}
		}

        //更新资源
        public virtual void UpdateRes() {
            // Only null is rejected here, so an empty url still reaches LoadRes.
            if (modeUrl == null) {
                OutLog.Error(this, "modeurl is null:cfgId=" + cfgId + ",this=" + this);
                return;
            }
            LoadRes(modeUrl);
        }
    

		protected virtual void LoadRes(string url) {
			if (AppStart.UseAssetbundle) {
                AssetManager.Instance.LoadAsset<GameObject>(url, LoadResFinishCallback);
			} else {
				// The non-bundle path drops the extension and adds the model folder prefix; for
				// example, Flower/Flower03_06.assetbundle becomes
				// AssetBundle/Model/Flower/Flower03_06.
				GameObject go = ResManager.Instance.Load("AssetBundle/Model/" + System.IO.Path.ChangeExtension(url, null), null) as GameObject;
				if (go == null) {
					OutLog.Error(this, "res not exist:" + url);
					return;
				}
				LoadResFinishCallback (go);
			}
		}

		protected virtual void LoadResFinishCallback(GameObject prefab) {
			// A load that completes after LeaveWorld only cleans up, so no model reappears.
			if (isLeaveWorld) {
				if (GameObject != null) GameObject.Destroy (GameObject);
				return;
			}

            isLoadedRes = true;
			// Destroying the previous instance lets UpdateRes reload the model without leaving a
			// duplicate.
			if (GameObject != null) {
				GameObject.Destroy(GameObject);
			}
			GameObject = GameObject.Instantiate (prefab) as GameObject;
			if (GameObject == null) return;
			Transform = GameObject.transform;
			// Positioning uses the stored posX and posY and runs before the hooks, so subclasses
			// start from an already placed object.
			Pos (posX, posY);
			AddScript ();
			InitAfterScript ();
			SetModeVisible (true);
		}

        /// <summary>
        /// Reparents the child and then reuses its former world position, euler angles and lossy
        /// scale as the new local values. A null parent leaves the child untouched.
        /// </summary>
        protected void Relation(GameObject child, Transform parent) {
            if (parent == null) return;
            var tmp_p2c_pos = Clone(child.transform.position);
            var tmp_p2c_angel = Clone(child.transform.eulerAngles);
            var tmp_p2c_scale = Clone(child.transform.lossyScale);
            child.transform.parent = parent;
            child.transform.localPosition = tmp_p2c_pos;
            child.transform.localEulerAngles = tmp_p2c_angel;
            child.transform.localScale = tmp_p2c_scale;
        }

        protected Vector3 Clone(Vector3 v3) {
            Vector3 tmp = new Vector3 {
                x = v3.x,
                y = v3.y,
                z = v3.z,
            };
            return tmp;
        }

		public void LookAt(float face) {
			if (Transform == null) return;
		}

		public void LookAt(Vector3 target) {
			if (Transform == null) return;
		}

		public void LookAt(Transform target) {
			if (Transform == null) return;
		}

		public void Pos() {
			Pos (posX, posY);
		}

		public void Pos(Vector2 pos) {
			Pos (pos.x, pos.y);
		}

		public void Pos(Vector3 pos) {
			Pos (pos.x, pos.y);
		}

		/// <summary>
		/// Writes into the shared pos field, not into posX or posY. Light entities sit at z -0.1
		/// and move their own Transform. All other types sit at z 0 and move only the head
		/// transform, so nothing moves until head is set.
		/// </summary>
		public void Pos(float x, float y) {
            if (type == EntityType.Light) {
                pos.x = x;
                pos.y = y;
                pos.z = -0.1f;
                if(Transform != null)Transform.position = pos;
            } else {
                pos.x = x;
                pos.y = y;
                pos.z = 0.0f;
                if (head != null) head.transform.position = pos;
            }
		}

        public void ApplyRotation(Vector2 direction) {
            // Measures the angle from straight down (0,-1), gives it the sign of the x component,
            // and adds the main camera's yaw. For example, (1,0) gives 90 plus the camera yaw, and
            // (-1,0) gives -90 plus it.
            var zAngle = (direction.x > 0 ? 1 : -1) * Vector2.Angle(new Vector2(0, -1), direction)+Camera.main.transform.eulerAngles.y;
            ApplyRotation(zAngle);
        }
        /// <summary>
        /// Multiplied by Time.deltaTime to give the largest turn allowed in one call.
        /// </summary>
        float acturalAngularSpeed = 1200;
        /// <summary>
        /// Turns at most one step toward the target yaw per call and snaps to it once the gap is
        /// within one step. Both angles are brought into 0 to 360, and the target is raised by 360
        /// when it trails by more than 180. For start 350 and target 10, end becomes 370 and diff
        /// is 20, so it turns positive. For start 10 and target 350, diff is 340, so the sign is -1
        /// and it turns the negative way.
        /// </summary>
        protected void ApplyRotation(float targetAngleY) {
            float startAngleY = Transform.eulerAngles.y % 360;
            float endAngleY = targetAngleY % 360;
            if (startAngleY < 0) startAngleY += 360;
            if (endAngleY < 0) endAngleY += 360;
            if (endAngleY - startAngleY < -180) endAngleY += 360;

            float diffAngle = endAngleY - startAngleY;
            var offsetAngle = Time.deltaTime * acturalAngularSpeed;
            if (Mathf.Abs(diffAngle) < offsetAngle) {
                Transform.eulerAngles = new Vector3(0, targetAngleY);
            } else {
                int sign = diffAngle > 0 && diffAngle < 180 ? 1 : -1;
                Transform.Rotate(new Vector3(0, sign * offsetAngle), Space.World);
            }

        }

		public void CheckModeVisible() {
		}

        public void SetModeVisible(bool visible) {
            isModeVisible = visible;
        }

        // 引导选择目标
        public bool canBeTarget() {
            // Only an enemy snake that has a Transform and is not dead can be picked.
            return type == EntityType.Snake && Transform != null && !isDead && EntityUtils.IsMyEnemy(this);
        }

		// 判断对象是否进入视野
		public bool isInScreen { 
			get {
				return _isInScreen;
			} set {
				// An unchanged value returns early, so CheckVisible runs only on a real change.
				// The Myself type is forced visible but still triggers the check.
				if(_isInScreen == value)return;
				_isInScreen = value;

				// 自己永远显示
				if(type == EntityType.Myself ) _isInScreen = true;

				CheckVisible();
			}
		}

		// override in subclass
		public virtual void CheckVisible() { }

       
        public virtual ulong id { get; set; }

		public virtual ulong sceneId { get; set; }

		public virtual int tid { get; set; }

		public virtual EntityType type { get; protected set; }

		public virtual byte camp { get { return _camp; } 
			// Every assignment also pushes the new camp to the billboard manager keyed by the
			// current id.
			set {
				_camp = value;
				BillboardManager.Instance.UpdateBillboardCamp(id,_camp); 
			}
		}

		public virtual string name { get; set; }

		public virtual string modeUrl { get; set; }

		public virtual string location { get; set; }

		public virtual int achieveId { get; set; }

		public virtual int achieveLvl { get; set; }

		public float posX { get; set; }

		public float posY { get; set; }

        public ulong uuid { get; set; }

        public ulong ownerId { get; set; }

        public Transform Transform { get; protected set; }

		public Transform BillboardTransform { get; protected set; }

        public GameObject GameObject { get; protected set; }

        public bool isModeVisible { get; protected set; }

        public bool isLoadedRes { get; protected set; }

        public bool isLeaveWorld { get; protected set; }

        public bool isFree { get; set; }

        public float headRadius { get; set; }

        public float bodyRadius { get; set; }

        public float posZ { get { return 0; } set { } }

		public virtual float speed { get { return _speed; } set { _speed = value; } }

		public virtual uint realNodeNum { get { return _realNodeNum; } set { _realNodeNum = value; } }

		public virtual uint currNodeNum { get { return _currNodeNum; } set { _currNodeNum = value; } }

		public virtual uint destNodeNum { get { return _destNodeNum; } set { _destNodeNum = value; } }

		public virtual uint statLength { get { return _statLength; } set { _statLength = value; } }

		public uint killNum { get; set; }

		public uint totalKillNum { get; set; }

		public uint rank { get; set; }

		public uint eatSmallLightNum { get; set; }

		public uint eatBigLightNum { get; set; }

		public virtual int cfgId{ get { return _cfgId; } set { _cfgId = value; } }

		public virtual int wearId { get { return _wearId; } set {  _wearId = value; } }

		public virtual int wingId { get { return _wingId; } set {  _wingId = value; } }

		public virtual int speedEffectId { get { return _speedEffectId; } set {  _speedEffectId = value; } }

        public int face { get { return _face; }
            set {
                _face = value; 
            }
        }

		public virtual Gender gender { get; set; }

		protected string _name="";
		protected string _location="";
		protected bool _isInScreen;

		protected byte 		_camp;
		protected float 	_speed;
		protected uint 		_realNodeNum;
		protected uint 		_currNodeNum;
		protected uint		_destNodeNum;
		protected uint 		_statLength;
		protected int 		_cfgId;
		protected int 		_wearId;
		public int _wingId;
		protected int 		_speedEffectId;
		protected int _achieveId=0;
		protected int _achieveLvl=0;
		protected int 		_face;

		// 属性修改
		public void UpdateAttr(AttrType type, uint value1, uint value2) {
			// Len carries the length in value1 and the node count in value2. Both speed types
			// store value1 as the new speed and ignore value2. Inside this method, the parameter
			// named type hides the entity's type property.
			switch(type) {
			case AttrType.Len:
				statLength = value1;
				realNodeNum = value2;
				break;
			case AttrType.SpeedUp:
				speed = value1;
				break;
			case AttrType.SpeedDown:
				speed = value1;
				break;
			default:
				OutLog.Error(this, "unknow attr:" + type);
				break;
			}
		}

		// local value
        public Vector3 pos = Vector3.zero;
		private Vector2 _direction = Vector2.one;

		public Vector3 direction { 
			get {
				// Computed only while the cache still holds the Vector2.one marker: the sine and
				// cosine of face in degrees, each rounded to three decimals through text. For
				// example, face 90 gives (1, 0). Later changes to face are not picked up. The
				// Vector2 is widened on return, so the cosine lands in y and z is 0.
				if(_direction == Vector2.one) {
					float x = Mathf.Sin(face * Mathf.PI/180);
					float z = Mathf.Cos(face * Mathf.PI/180);
					float x_w = float.Parse(x.ToString("f3"));
					float z_w = float.Parse(z.ToString("f3"));
					_direction = new Vector2(x_w, z_w);
				}
				return _direction;
			}
		}

		private uint 	_state;
		public uint state {
			get {
				return _state;
			}
			set {
				// Each assignment refreshes isDead and isGod from MathUtils.BitTest at positions 0
				// and 1.
				_state = value;
				isDead = MathUtils.BitTest(_state, 0) == 1;
				isGod = MathUtils.BitTest(_state, 1) == 1;
			}
		}

		public virtual bool isDead { get; set; }
		protected bool _isDead;

		public virtual bool isGod { get; set; }
		protected bool _isGod;

		public virtual bool isProtected { get; set; }
		protected bool _isProtected;

		// other
		public virtual bool isAttackType { get; set; }
    }
}
