/*
 * Holds one row of the mall table, with sale start and end time strings, fragment and leaf costs,
 * a type and a chest id, plus static lookups over all rows. GetMallData keeps the rows that
 * CheckClothSaleState reports as started. That check relies on GetStartTimeByID to parse the row's
 * start string. Each cost and time lookup scans data.Values linearly for a matching id and falls
 * back to a fixed value or a default date when none matches.
 */
using System.Collections.Generic;
using System;
using DORVOZA.Common;

namespace Com.Data
{
    public class TMall : TData<TMall>
    {
        private int _id;
        public int id { get { return _id; } protected set { _id = value; } }
        private string _startTime_y;
        public string startTime_y { get { return _startTime_y; } protected set { _startTime_y = value; } }
        private string _endTime_y;
        public string endTime_y { get { return _endTime_y; } protected set { _endTime_y = value; } }
        private int _costFrag;
        public int costFrag { get { return _costFrag; } protected set { _costFrag = value; } }
        private int _costFragOver;
        public int costFragOver { get { return _costFragOver; } protected set { _costFragOver = value; } }
        private int _costLeaf;
        public int costLeaf { get { return _costLeaf; } protected set { _costLeaf = value; } }
        private int _type;
        public int type { get { return _type; } protected set { _type = value; } }
        private int _chest_id;
        public int chest_id { get { return _chest_id; } protected set { _chest_id = value; } }

        public static List<TMall> GetMallData()
        {
            // A new list is built on each call, keeping data.Values order and holding only rows
            // whose sale has started.
            List<TMall> mallData = new List<TMall>();
            foreach (TMall mall in data.Values)
            {
                if(CheckClothSaleState((uint)mall.id))
                {
                    mallData.Add(mall);
                }
            }
            return mallData;
        }

        public static bool CheckClothSaleState(uint id)
        {
            var defaultTime = Singleton<PromotionModel>.Instance.defaulTime;
            DateTime startTime = GetStartTimeByID(id);
            // Both sides are seconds counted from defaultTime. For example, a start 100 s after
            // defaultTime with serverTick 150000 gives 100 - 150 = -50, so the row counts as on
            // sale; a start at 200 s gives 50, and the row is left out.
            bool result = (startTime - defaultTime).TotalSeconds - World.serverTick / 1000 < 0;
            return result;
        }

        public static uint GetCostFragByID(uint id)
        {
            // 9999 is returned when no row has this id.
            uint value = 9999;
            foreach (TMall Tshop in TMall.data.Values)
            {
                if (id == Tshop.id)
                {
                    // Only the row matching the model's newProductID is charged costFrag; every
                    // other row is charged costFragOver, the same value GetCostFragOverByID
                    // returns.
                    if (id == Singleton<MallModel>.Instance.newProductID)
                        value = (uint)Tshop.costFrag;
                    else
                        value = (uint)Tshop.costFragOver;
                    break;
                }
            }
            return value;
        }

        public static uint GetCostFragOverByID(uint id)
        {
            uint value = 9999;
            foreach (TMall Tshop in TMall.data.Values)
            {
                if (id == Tshop.id)
                {
                    value = (uint)Tshop.costFragOver;
                    break;
                }
            }
            return value;
        }

        public static uint GetCostLeafByID(uint id)
        {
            // Same scan and 9999 fallback as the other cost lookups, reading costLeaf.
            uint value = 9999;
            foreach (TMall Tshop in TMall.data.Values)
            {
                if (id == Tshop.id)
                {
                    value = (uint)Tshop.costLeaf;
                    break;
                }
            }
            return value;
        }

        public static DateTime GetStartTimeByID(uint id)
        {
            string time = "";
            foreach (TMall Tshop in TMall.data.Values)
            {
                if (id == Tshop.id)
                {
                    time = Tshop.startTime_y;
                    break;
                }
            }
            DateTime result;
            // TryParse uses the current culture. On failure, including when no row matched, result
            // stays default(DateTime), which is DateTime.MinValue, and the error is logged.
            bool resultTryParse = DateTime.TryParse(time, out result);
            if (!resultTryParse)
                OutLog.Error(null, "Try Parse Error Start Time: " + time);
            return result;
        }

        public static DateTime GetEndTimeByID(uint id)
        {
            string time = "";
            foreach (TMall Tshop in TMall.data.Values)
            {
                if (id == Tshop.id)
                {
                    time = Tshop.endTime_y;
                    break;
                }
            }

            // Same parse and failure handling as GetStartTimeByID, applied to endTime_y.
            DateTime result;
            bool resultTryParse = DateTime.TryParse(time, out result);
            if (!resultTryParse)
                OutLog.Error(null, "Try Parse Error End Time: " + time);

            return result;
        }

        public TMall()
        {
        }

        public readonly static string fileName = "mall";
    }
}
