/// <summary>
/// 寻宝表 ARTS EDITOR 模板
/// </summary>
using System;
using System.Collections.Generic;
using Com.Data;
using UnityEngine;

namespace Com.Data
{
    /// <summary>
    /// Each row describes one treasure map: its type, level, timing, experience, image, effect id
    /// and reward data. The reward data in type_w is a text field that GetTListByID turns into
    /// arrays of integers.
    /// </summary>
    public class TTreasure : TData<TTreasure>
    {
        public static readonly string fileName = "treasure_map";

        #region Property
        private int m_id;
        public int id
        {
            get { return this.m_id; }
            protected set { this.m_id = value; }
        }
        private string m_name;
        public string name
        {
            get { return this.m_name; }
            protected set { this.m_name = value; }
        }
        private int m_map_type;
        public int map_type
        {
            get { return this.m_map_type; }
            protected set { this.m_map_type = value; }
        }
        private int m_map_level;
        public int map_level
        {
            get { return this.m_map_level; }
            protected set { this.m_map_level = value; }
        }
        private string m_special_prob;
        public string special_prob
        {
            get { return this.m_special_prob; }
            protected set { this.m_special_prob = value; }
        }
        private int m_rest_number;
        public int rest_number
        {
            get { return this.m_rest_number; }
            protected set { this.m_rest_number = value; }
        }
        private string m_rest_prob;
        public string rest_prob
        {
            get { return this.m_rest_prob; }
            protected set { this.m_rest_prob = value; }
        }
        private int m_total_time;
        public int total_time
        {
            get { return this.m_total_time; }
            protected set { this.m_total_time = value; }
        }
        private int m_get_exp;
        public int get_exp
        {
            get { return this.m_get_exp; }
            protected set { this.m_get_exp = value; }
        }
        private string m_type_w;
        public string type_w
        {
            get { return this.m_type_w; }
            protected set { this.m_type_w = value; }
        }
        private string m_img_name;
        public string img_name
        {
            get { return this.m_img_name; }
            protected set { this.m_img_name = value; }
        }
        private int m_fx_id;
        public int fx_id
        {
            get { return this.m_fx_id; }
            protected set { this.m_fx_id = value; }
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Converts one token with int.Parse. Surrounding whitespace is allowed, but a non-numeric
        /// token throws FormatException and a value outside the int range throws OverflowException.
        /// </summary>
        private static int StrToInt(string str)
        {
            return int.Parse(str);
        }

        /// <summary>
        /// 获取物品ID解析直接的内容并返回列表
        /// </summary>
        /// <param name="id">物品id</param>
        public static List<int[]> GetTListByID(int id)
        {
            // str stays empty when no row has the id, and an empty string produces an empty result
            // list.
            string str = "";
            List<int[]> tList = new List<int[]>();
            List<string[]> tempList = new List<string[]>();

            foreach (TTreasure tTreasure in TTreasure.data.Values)
            {
                if (tTreasure.id == id)
                {
                    str = tTreasure.type_w;
                    break;
                }
            }
            // type_w is read as groups separated by ';', and each group holds integers separated
            // by ','. Empty segments are dropped, so "1,2;3,4,5;" gives [[1,2],[3,4,5]] and ";;"
            // gives no groups.
            string[] arr = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arr.Length; i++)
            {
                // Groups can have different lengths, so the result is jagged, and each inner array
                // has as many numbers as its group.
                tempList.Add(arr[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            } 
            
            foreach (string[] nArr in tempList)
            {
                // A single bad token makes the whole call throw; it does not skip that group.
                tList.Add( Array.ConvertAll<string, int>(nArr, new Converter<string, int>(StrToInt)));
            }
            return tList;
        }

        

        #endregion

    }
}
