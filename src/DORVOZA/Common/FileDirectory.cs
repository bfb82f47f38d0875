/*
 * Builds the local storage paths for the chat data. Init sets the root directory and the database
 * location and subscribes to LoginSuccess. The per-user paths are built from the user's Uuid, and
 * their folders created, only when a login succeeds, so those properties stay null until then.
 */
using DORVOZA.Common;
using DORVOZA.Common.Login;
using System.IO;
using UnityEngine;

namespace DORVOZA.Common
{
    public class FileDirectory : Singleton<FileDirectory>
    {
        public static void Init()
        {
            Singleton<FileDirectory>.Instance.directory = Application.persistentDataPath + "/ChatSystem/Users/";
            // A jar: URL pointing at an entry inside the archive at dataPath, not a plain file
            // path.
            Singleton<FileDirectory>.Instance.DBFilePath = "jar:file://" + Application.dataPath + "!/assets/ChatRecordDataBase.db";

            LoginManager.Instance.LoginSuccess += Singleton<FileDirectory>.Instance.OnLoginSuccess;
        }

        public string DBFilePath { get; private set; }
        public string directory;
        public string databasePath { get; private set; }
        public string picturePath { get; private set; }
        public string headImgPath { get; private set; }
        public string videoPath { get; private set; }
        public string userIDPath { get; private set; }

        public string transferPath { get; private set; }


        private string userID;

        private void OnLoginSuccess()
        {
            // Each later login rebuilds every per-user path, switching all the folders to the new
            // user.
            userID = Userself.Instance.UserBase.Uuid;
            // directory already ends in a slash, so a Uuid of "u1" gives .../Users/u1 and then
            // .../Users/u1/Picture/.
            userIDPath = directory + userID;
            databasePath = userIDPath + "/Data/";
            picturePath = userIDPath + "/Picture/";
            headImgPath = userIDPath + "/HeadImg/";
            videoPath = userIDPath + "/Video/";
            transferPath = userIDPath + "/Transfer/";
            CheckPath();
            SystemLog.Debug("userID = " + userID);
        }

        private void CheckPath()
        {
            CreateDirectory(userIDPath);
            CreateDirectory(picturePath);
            CreateDirectory(headImgPath);
            CreateDirectory(videoPath);
            CreateDirectory(databasePath);
            CreateDirectory(transferPath);
        }

        private void CreateDirectory(string path)
        {
            if(!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
