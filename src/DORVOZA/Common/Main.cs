/*
 * Puts one Main component on the shared core object and re-raises Unity's update, fixed-update,
 * late-update and destroy callbacks as plain events. Other code can then hook those frame and
 * shutdown stages without having its own MonoBehaviour.
 */
using System;
using DORVOZA.Common.HttpRequest;
using DORVOZA.Common.Login;
using UnityEngine;

namespace DORVOZA.Common
{
    public class Main : MonoBehaviour
    {
        private static Main _instance;
        public static Main Instance
        {
            get { return _instance; }
        }

        public event Action ExecuteOnUpdate;
        public event Action ExecuteOnFixedUpdate;
        public event Action ExecuteOnLateUpdate;
        public event Action ExecuteOnDestroy;
        
        public static void Init(bool isTest)
        {
            // Only the first call takes effect, so a later call with a different isTest leaves
            // IsTest unchanged.
            if (_instance == null)
            {
                // An existing Main component is reused first, so CoreGO never ends up with two of
                // them.
                _instance = Global.CoreGO.GetComponent<Main>();
                if (_instance == null)
                {
                    _instance = Global.CoreGO.AddComponent<Main>();
                }

                _instance.IsTest = isTest;
            }
        }

        public bool IsTest { get; private set; }


        private void Start()
        {
   
        }

        private void FixedUpdate()
        {
            if (ExecuteOnFixedUpdate != null) ExecuteOnFixedUpdate();
        }

        private void Update()
        {
            if (ExecuteOnUpdate != null) ExecuteOnUpdate();
        }

        private void LateUpdate()
        {
            if (ExecuteOnLateUpdate != null) ExecuteOnLateUpdate();
        }
        
        /// <summary>
        /// LoginManager subscribes here to disconnect MQTT when the core object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (ExecuteOnDestroy != null) ExecuteOnDestroy();
        }
    }
}
