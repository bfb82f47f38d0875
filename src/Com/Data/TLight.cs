/*
 * Holds one row of the light table, with sprite names, colors and texture tiling and offset
 * values, plus static queries over all loaded rows in data. The randomFlag value drives every
 * query. Rows with 1 form the random pool used by GetRandomItem, IsRandomLight and GetIsRandomId.
 * GetAllId lists rows with 0 and then appends one id from GetRandomId. GetIsRandomId keeps its
 * pool in a static list built on first use.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Com.Data
{
    public class TLight : TData<TLight>
    {
        private string _url;
        public string url { get { return _url; } protected set { _url = value; } }

        private string _spriteName;
        public string spriteName { get { return _spriteName; } protected set { _spriteName = value; } }
        private string _spritebigName;
        public string spritebigName { get { return _spritebigName; } protected set { _spritebigName = value; } }

        private string _spriteName2;
        public string spriteName2 { get { return _spriteName2; } protected set { _spriteName2 = value; } }
        private string _spritebigName2;
        public string spritebigName2 { get { return _spritebigName2; } protected set { _spritebigName2 = value; } }

        private float _tilingX;
        public float tilingX { get { return _tilingX; } protected set { _tilingX = value; } }
        private float _tilingY;
        public float tilingY { get { return _tilingY; } protected set { _tilingY = value; } }
        private float _offsetX;
        public float offsetX { get { return _offsetX; } protected set { _offsetX = value; } }
        private float _offsetY;
        public float offsetY { get { return _offsetY; } protected set { _offsetY = value; } }
        private Color _spriteColor;
        public Color spriteColor { get { return _spriteColor; } protected set { _spriteColor = value; } }
        private Color _spritebigColor;
        public Color spritebigColor { get { return _spritebigColor; } protected set { _spritebigColor = value; } }

        private Color _spriteColor2;
        public Color spriteColor2 { get { return _spriteColor2; } protected set { _spriteColor2 = value; } }
        private Color _spritebigColor2;
        public Color spritebigColor2 { get { return _spritebigColor2; } protected set { _spritebigColor2 = value; } }

        /// <summary>
        /// A value of 1 puts a row in the random pool and 0 puts it in the fixed list of GetAllId;
        /// any other value leaves the row out of both.
        /// </summary>
        private int _randomFlag;
        public int randomFlag { get { return _randomFlag; } protected set { _randomFlag = value; } }
        private string _bigImage;
        public string bigImage { get { return _bigImage; } protected set { _bigImage = value; } }

        public static TLight GetRandomItem()
        {
            // Starts from an empty instance, so when no row has randomFlag 1 the caller gets a
            // TLight with default fields rather than null.
            TLight tlight = new TLight();
            foreach (TLight tpe in data.Values)
            {
                if (tpe.randomFlag == 1)
                {
                    // Takes the first random row met while enumerating data.Values, which is not a
                    // random choice.
                    tlight = tpe;
                    break;
                }
            }
            return tlight;
        }

        public static bool IsRandomLight(int id)
        {
            // An unknown id is logged and treated as not random.
            if(!Contains(id))
            {
                OutLog.Error(null, "light not exist id=" + id);
                return false;
            }
            bool ret = false;
            TLight tLight = GetData(id);
            if(tLight.randomFlag == 1)
                ret = true;
            return ret;
        }

        /// <summary>
        /// Static cache of random-pool ids, shared by every call to GetIsRandomId.
        /// </summary>
        static List<int> idList = new List<int>();
        public static int GetIsRandomId()
        {
            // The cache is filled only while it is empty, so once it holds ids, later calls reuse
            // them without scanning data again.
            if (idList.Count <= 0)
            {
                foreach (TLight tpe in data.Values)
                {
                    if (tpe.randomFlag == 1)
                        idList.Add(tpe.id);
                }
            }
            int count = idList.Count;
            int randomInt = RandomUtils.GetRandomInt(count);
            return idList[randomInt];
        }

        public static List<int> GetAllId()
        {
            // This local list hides the static idList field, and a new list is built on every
            // call.
            List<int> idList = new List<int>();
            foreach (TLight tpe in data.Values)
            {
                if (tpe.randomFlag == 0)
                    idList.Add(tpe.id);
            }
            // One picked id is appended after the fixed lights; for example, fixed ids 1 and 2
            // plus the picked id give three entries.
            idList.Add(GetRandomId());
            return idList;
        }

        public static int GetRandomId()
        {
            // Random.Range with int arguments excludes the upper bound, so index lies in
            // 0..Count-1 of the list GetIdList returns; the second call must return a list at
            // least that long.
            int index = UnityEngine.Random.Range(0, GetIdList().Count);

            return GetIdList()[index];
        }

        public TLight()
        {
        }

        public readonly static string fileName = "light";
    }
}
