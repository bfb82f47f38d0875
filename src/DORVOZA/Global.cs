/*
 * Gives lazy access to one GameObject that survives scene loads and hosts the core components. It
 * can be assigned only while no object has been created yet.
 */
using UnityEngine;

namespace DORVOZA
{
    public static class Global
    {
        private static GameObject coreGO;
        

        public static GameObject CoreGO
        {
            get
            {
                if (coreGO == null)
                {
                    // Any read of CoreGO creates the object, so a setter call after a read always
                    // takes the error branch.
                    coreGO = new GameObject("DORVOZACore");
                    GameObject.DontDestroyOnLoad(coreGO);
                }
                return coreGO;
            }
            set
            {
                // Once an object exists, a new assignment is refused and only logged, and the
                // existing object stays in place.
                if (coreGO != null)
                {
                    Debug.LogError("核心对象已经在工作了，无法替换");
                }
                else
                    coreGO = value;
            }
        }

    }
}
