/*
 * Holds decoration recipe rows: materials as item id to count, a display recipe, and rope, sprite,
 * name and rank settings. Static helpers scan the loaded table to list every row, find the recipe
 * that a set of items completes exactly, total a recipe's display counts, and pick a random recipe
 * id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Data
{
	public class TDecorationRecipe : TData<TDecorationRecipe>
	{
        public static readonly string fileName = "decoration_recipe";

        private Dictionary<int, int> _material;
        public Dictionary<int, int> material
        {
            get { return _material; }
            protected set { _material = value; }
        }

        /// <summary>
        /// Recipe ids cached for GetRandomId. The cache is built on the first call and never
        /// rebuilt, so it reflects the table as it was loaded at that moment.
        /// </summary>
        private static List<int> idList = null;
        private Dictionary<int, int> _show_recipe;
        public Dictionary<int, int> show_recipe
        {
            get { return _show_recipe; }
            protected set { _show_recipe = value; }
        }

        private int _decoration_id;
        public int decoration_id
        {
            get { return _decoration_id; }
            protected set { _decoration_id = value; }
        }

        private int _getback_candy;
        public int getback_candy
        {
            get { return _getback_candy; }
            protected set { _getback_candy = value; }
        }

        private int _description_id;
        public int description_id
        {
            get { return _description_id; }
            protected set { _description_id = value; }
        }

        private int _nextrecipe_open_number;
        public int nextrecipe_open_number
        {
            get { return _nextrecipe_open_number; }
            protected set { _nextrecipe_open_number = value; }
        }

        private int _minRopeNum;
        public int minRopeNum
        {
            get { return _minRopeNum; }
            protected set { _minRopeNum = value; }
        }

        private int _maxRopeNum;
        public int maxRopeNum
        {
            get { return _maxRopeNum; }
            protected set { _maxRopeNum = value; }
        }

        private string _spriteName;
        public string spriteName
        {
            get { return _spriteName; }
            protected set { _spriteName = value; }
        }

        private string _ropeName;
        public string ropeName
        {
            get { return _ropeName; }
            protected set { _ropeName = value; }
        }

        private string _decorationName;
        public string decorationName
        {
            get { return _decorationName; }
            protected set { _decorationName = value; }
        }

        private int _rankId;
        public int rankId
        {
            get { return _rankId; }
            protected set { _rankId = value; }
        }

        /// <summary>
        /// Copies every loaded row into a new list, in dictionary order.
        /// </summary>
        public static List<TDecorationRecipe> GetAll()
        {
            List<TDecorationRecipe> ret = new List<TDecorationRecipe>();
            foreach (var item in data)
            {
                ret.Add(item.Value);
            }

            return ret;
        }

        /// <summary>
        /// Returns the id of the first recipe, in data.Values order, whose every material id is in
        /// itemDic with exactly the required count. Extra items in itemDic don't matter, so {5:2}
        /// matches {5:2, 9:1} but not {5:3}. A recipe with no materials matches any input. Returns
        /// 0 when no recipe matches.
        /// </summary>
        public static int GetCanComposeFormula(Dictionary<int, int> itemDic)
        {
            int ret = 0;
            bool feasible;
            foreach (var formula in data.Values)
            {
                feasible = true;
                foreach (var material in formula.material)
                {
                    if (itemDic.ContainsKey(material.Key) && (itemDic[material.Key] == material.Value))
                    {
                    }
                    else
                        feasible = false;
                }
                if (feasible)
                {
                    ret = formula.id;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Sums the counts in the recipe's show_recipe, so {3:2, 7:1} gives 3.
        /// </summary>
        public static int GetShowItemNumCount(int formula)
        {
            int ret = 0;
            var show_recipe = GetData(formula).show_recipe;
            foreach (var item in show_recipe)
            {
                ret += item.Value;
            }

            return ret;
        }

        public static int GetRandomId()
        {
            if (idList == null)
            {
                idList = new List<int>();
                foreach (var recipe in data.Values)
                {
                    idList.Add(recipe.id);
                }
            }
            int count = idList.Count;
            // GetRandomInt has to return an index in [0, count), or the lookup throws. An empty
            // table makes count 0.
            int randomIndex = RandomUtils.GetRandomInt(count);
            return idList[randomIndex];
        }
    }
}
