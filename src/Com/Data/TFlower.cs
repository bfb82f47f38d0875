/*
 * Flower growth table in which each row covers an inclusive total-experience range exp[0]..exp[1]
 * and gives a level (the row id), a phrase and a scale range. Every static method finds the first
 * row in data.Values order whose range holds totalExp, and derives its result from that row. If
 * ranges overlap, the first row enumerated wins. Each method has its own result for when no row
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Data
{
    public class TFlower : TData<TFlower>
    {
        public static readonly string fileName = "flower";

        private List<uint> _exp;
        public List<uint> exp
        {
            get { return _exp; }
            protected set { _exp = value; }
        }

        private List<float> _scale;
        public List<float> scale
        {
            get { return _scale; }
            protected set { _scale = value; }
        }

        private uint _phrase;
        public uint phrase
        {
            get
            {
                return _phrase;
            }
            protected set
            {
                _phrase = value;
            }
        }

        /// <summary>
        /// Returns the id of the row that holds totalExp, or 1 when no row does.
        /// </summary>
        public static uint GetLevel(uint totalExp)
        {
            uint ret = 1;
            foreach (var item in data.Values)
            {
                if (item.exp[0] <= totalExp && totalExp <= item.exp[1])
                {
                    ret = (uint)item.id;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the matching row's phrase, or 1 when no row matches.
        /// </summary>
        public static uint GetPhrase(uint totalExp)
        {
            uint ret = 1;
            foreach (var item in data.Values)
            {
                if (item.exp[0] <= totalExp && totalExp <= item.exp[1])
                {
                    ret = item.phrase;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Gives experience within the current row, so range [100, 250] with total 180 gives 80.
        /// Returns 0 when no row matches.
        /// </summary>
        public static uint GetOverFlowExp(uint totalExp)
        {
            uint ret = 0;
            foreach (var item in data.Values)
            {
                if (item.exp[0] <= totalExp && totalExp <= item.exp[1])
                {
                    ret = totalExp - item.exp[0];
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns exp[1] of the matching row, for example 250 for [100, 250], or 0 when no row
        /// matches.
        /// </summary>
        public static uint GetLevelUpExp(uint totalExp)
        {
            uint ret = 0;
            foreach (var item in data.Values)
            {
                if (item.exp[0] <= totalExp && totalExp <= item.exp[1])
                {
                    ret = (uint)item.exp[1];
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the width of the matching range, 150 for [100, 250], and 1 rather than 0 when no
        /// row matches.
        /// </summary>
        public static uint GetCurrentLevelExp(uint totalExp)
        {
            uint ret = 1;
            foreach (var item in data.Values)
            {
                if (item.exp[0] <= totalExp && totalExp <= item.exp[1])
                {
                    ret = item.exp[1] - item.exp[0];
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Interpolates linearly between scale[0] and scale[1] across the range. With scale [1.0,
        /// 2.0], range [100, 250] and total 180, the result is 1.0 + 1.0 * 80 / 150 ≈ 1.533. The
        /// product is a float before the division, so nothing is truncated. A zero-width row gives
        /// 0/0, which is NaN.
        /// </summary>
        public static float GetCurrentScale(uint totalExp)
        {
            float ret = 1;
            foreach (var item in data.Values)
            {
                if (item.exp[0] <= totalExp && totalExp <= item.exp[1])
                {
                    ret = item.scale[0] + (item.scale[1] - item.scale[0]) * (totalExp - item.exp[0]) / (item.exp[1] - item.exp[0]);
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the matching row's lower scale bound, or 1 when no row matches.
        /// </summary>
        public static float GetMinScale(uint totalExp)
        {
            float ret = 1;
            foreach (var item in data.Values)
            {
                if (item.exp[0] <= totalExp && totalExp <= item.exp[1])
                {
                    ret = item.scale[0];
                    break;
                }
            }
            return ret;
        }
    }
}
