/*
 * Shows a flower pot model under a given transform and can plant a flower in it. Setting cfgId
 * picks the pot config and its asset URL, and SetPlant then enters the world. Flower values given
 * before the loaded object exists are buffered and applied in LoadResFinishCallback. Values given
 * after that replace the flower at once. LeaveWorld removes the flower and then destroys the pot
 * object.
 */
using System;
using Com.Data;
using UnityEngine;

namespace Com.Core
{
    public class EntityPot : EntityParent
    {
        public TPot cfg = null;
        public Animator animator = null;
        private EntityFlower _flower = null;
        private GameObject flower = null;
        private static GameObject clone = null;
        private Transform _parent;
        private PotController controller = null;

        private int _flowerid;
        private uint _flowerStatus;
        private bool _flowerIsGrow;
        private float _flowerFromScale;
        private float _flowerToScale;
        private bool _flowerIsLevelUp;
        private bool _flowerIsNeedWater;
        /// <summary>
        /// Becomes true only once the loaded object exists; until then SetPlant stores the flower
        /// values instead of applying them.
        /// </summary>
        private bool _isInit = false;
        private bool _isSetPlant = false;

        public EntityPot(Transform parent)
        {
            type = EntityType.Pot;
            _parent = parent;
        }

        public void SetPlant(int potID)
        {
            cfgId = potID;
            EnterWorld();
        }

        public void SetPlant(int potID, int flowerType, uint flowerStatus, bool isGrow, float fromscale, float toscale, bool isLevelUp, bool isNeedWater)
        {
            cfgId = potID;
            EnterWorld();
            // _isInit is read after EnterWorld returns, so the branch reflects the load state at
            // that point.
            if (!_isInit)
            {
                _isSetPlant = true;
                _flowerid = flowerType;
                _flowerStatus = flowerStatus;
                _flowerIsGrow = isGrow;
                _flowerFromScale = fromscale;
                _flowerToScale = toscale;
                _flowerIsLevelUp = isLevelUp;
                _flowerIsNeedWater = isNeedWater;
            }
            else
                SetFlower(flowerType, flowerStatus, isGrow, fromscale, toscale, isLevelUp, isNeedWater);
        }

        /// <summary>
        /// Any existing flower leaves the world first. The new flower is parented to the pot's
        /// "Dummy@huapeng" child. Clearing _flowerIsGrow makes any later replay of the buffered
        /// values pass isGrow false.
        /// </summary>
        private void SetFlower(int id, uint status, bool isGrow, float fromscale, float toscale, bool isLevelUp, bool isNeedWater)
        {
            if (_flower != null) _flower.LeaveWorld();
            Transform flowerParent = Transform.FindChild("Dummy@huapeng");
            EntityFlower flower = new EntityFlower(flowerParent);
            flower.SetFlower(id, status, isGrow, fromscale, toscale, isLevelUp, isNeedWater);
            _flowerIsGrow = false;
            _flower = flower;
        }

        public EntityFlower GetFlower()
        {
            return _flower;
        }

        protected override void AddScript()
        {
            controller = GameObject.AddMissingComponent<PotController>();
            controller.Init(this);
        }

        /// <summary>
        /// The flower leaves first; PotController is then removed before the pot object is
        /// destroyed.
        /// </summary>
        public override void LeaveWorld()
        {
            if (_flower != null) _flower.LeaveWorld();
            isLeaveWorld = true;
            if (GameObject != null)
            {
                GameObject.RemoveComponent<PotController>();
                UnityEngine.Object.Destroy(GameObject);
            }
        }

        #region attr
        public override int cfgId
        {
            get
            {
                return _cfgId;
            }
            set
            {
                // The new id is stored so the cfgId getter returns it.
                _cfgId = value;
                cfg = TData<TPot>.GetData(value);
                if (cfg == null)
                {
                    OutLog.Error(this, "EntiyPot:not exist cfgId=" + value);
                    // Unknown ids are logged and fall back to pot config 1. The path is built from
                    // flower_pot, so a value "a" gives "Pot/a.assetbundle".
                    cfg = TData<TPot>.GetData(1);
                }
                modeUrl = "Pot/" + cfg.flower_pot + ".assetbundle";
            }
        }
        #endregion

        protected override void LoadRes(string url)
        {
            if (clone != null)
            {
                LoadResFinishCallback(clone);
            }
            else
            {
                base.LoadRes(url);
            }
        }

        protected override void LoadResFinishCallback(GameObject prefab)
        {
            base.LoadResFinishCallback(prefab);
            // If the base produced no object, this returns with _isInit still false, so the
            // buffered flower values stay pending.
            if (GameObject == null) return;
            _isInit = true;
            if (_isSetPlant)
                SetFlower(_flowerid, _flowerStatus, _flowerIsGrow, _flowerFromScale, _flowerToScale, _flowerIsLevelUp, _flowerIsNeedWater);
            // Places the pot at the origin of _parent, on the UI model layer, at twice unit scale.
            GameObject.transform.parent = _parent;
            UIUtils.SetLayer(GameObject, ViewLayer.UIModel);
            GameObject.transform.localPosition = Vector3.zero;
            GameObject.transform.localScale = new Vector3(2, 2, 2);
        }
    }
}
