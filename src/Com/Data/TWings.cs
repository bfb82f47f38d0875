/*
 * Holds one row of the wings table, with two url fields and an image, and picks a random row id
 * from the inherited data table.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Data
{
    public class TWings : TData<TWings>
    {
        public static readonly string fileName = "wings";
        private string _url;
        private string _url2;
        private string _image;
        public string url { get => _url; protected set => _url = value; }
        public string url2 { get => _url2; protected set => _url2 = value; }
        public string image { get => _image; protected set => _image = value; }
        private static List<int> idList = null;
        public static int GetRandomId()
        {
            // The id list is built once on the first call and cached in a static field, so rows
            // added to data afterwards are never picked.
            if (idList == null)
            {
                idList = new List<int>();
                foreach (var item in data.Values)
                {
                    idList.Add(item.id);
                }
            }
            int maxNum = idList.Count;
            int randomIndex = RandomUtils.GetRandomInt( maxNum);
            return idList[randomIndex];
        }
    }
}
