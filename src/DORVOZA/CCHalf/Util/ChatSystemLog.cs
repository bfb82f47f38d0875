/*
 * Static chat logging hooks: Debug forwards to SystemLog, Init only reads the test flag from Main,
 * and OnDestroy is empty.
 */
using UnityEngine;
using DORVOZA.Common;

namespace DORVOZA.CCHalf.Util
{
    public static class ChatSystemLog
    {
        static bool isTest { get { return DORVOZA.Common.Main.Instance.IsTest; } }

        public static void Init()
        {
            if (isTest)
            {
            }
        }

        public static void Debug(object msg)
        {
            SystemLog.Debug(msg);
        }

        public static void OnDestroy()
        {
            
        }
    }

}
