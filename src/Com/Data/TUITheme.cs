/// <summary>
/// ui主题表 ARTS EDITOR 模板
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using Com.Data;

namespace Com.Data
{
    /// <summary>
    /// Each row holds a prefab name, a type, and one value per theme. theme1 is used for Classic
    /// and any unknown theme, and theme2 is used for Youth. A value can be a color string, a sprite
    /// name or a number, depending on the row. Ids below 100 are global entries read through the
    /// constants above. Ids of 100 and up are grouped by prefab in uiThemeDic.
    /// </summary>
    public class TUITheme : TData<TUITheme>
    {
        #region 不符合模板的代码

        /// <summary>
        /// 该类型名称的UI主题
        /// </summary>
        private static Dictionary<string,List<TUITheme>> uiThemeDic = new Dictionary<string,List<TUITheme>>();

        /// <summary>
        /// 颜色-房间联盟排序中-非本联盟
        /// </summary>
        public const int COLOR_RANK_OTHER = 1;

        /// <summary>
        /// 颜色-房间联盟排序-本联盟
        /// </summary>
        public const int COLOR_RANK_MY = 2;

        /// <summary>
        /// 颜色-房间联盟ID-非本联盟
        /// </summary>
        public const int COLOR_NAME_OTHER = 3;

        /// <summary>
        /// 颜色-房间联盟ID-本联盟
        /// </summary>
        public const int COLOR_NAME_MY = 4;

        /// <summary>
        /// 颜色-免费场今日最佳
        /// </summary>
        public const int COLOR_FREE_TODAYBEST = 5;

        /// <summary>
        /// 颜色-限时场今日最佳
        /// </summary>
        public const int COLOR_LIMIT_TODAYBEST = 6;

        /// <summary>
        /// 语言-观战界面-人数
        /// </summary>
        public const int LANGUAGE_ID_WATCH_NUM = 7;

        /// <summary>
        /// 语言-击杀弹幕提示信息
        /// </summary>
        public const int LANGUAGE_ID_CHAT_HIT_MSG = 8;

        /// <summary>
        /// 按钮-直线转向-开
        /// </summary>
        public const int SPRITE_BARRAGE_OPEN = 9;

        /// <summary>
        /// 按钮-直线转向-关
        /// </summary>
        public const int SPRITE_BARRAGE_CLOSE = 10;

        /// <summary>
        /// 按钮-直线-开
        /// </summary>
        public const int SPRITE_WATCH_OPEN = 11;

        /// <summary>
        /// 按钮-直线-关
        /// </summary>
        public const int SPRITE_WATCH_CLOSE = 12;

        /// <summary>
        /// 免费场今日最佳无成绩
        /// </summary>
        public const int COLOR_FREE_TODAYBESTEMPTY = 13;

        /// <summary>
        /// 限时场今日最佳无成绩
        /// </summary>
        public const int COLOR_LIMIT_TODAYBESTEMPTY = 14;

        /// <summary>
        /// 聊天弹幕文字颜色
        /// </summary>
        public const int BARRAGE_COLOR = 15;

        /// <summary>
        /// 聊天弹幕贴图
        /// </summary>
        public const int BARRAGE_SPRITE = 16;

        /// <summary>
        /// 重播界面点赞图标
        /// </summary>
        public const int SPRITE_WATCH_LIKE = 17;

        #endregion
        #region Property
        /// <summary>
        /// Used as the grouping key in uiThemeDic for rows with an id of 100 or more.
        /// </summary>
        private string m_prefab;
        public string prefab
        {
            get { return this.m_prefab; }
            protected set { this.m_prefab = value; }
        }
        private int m_type;
        public int type
        {
            get { return this.m_type; }
            protected set { this.m_type = value; }
        }
        private string m_theme1;
        public string theme1
        {
            get { return this.m_theme1; }
            protected set { this.m_theme1 = value; }
        }
        private string m_theme2;
        public string theme2
        {
            get { return this.m_theme2; }
            protected set { this.m_theme2 = value; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 获取指定主题的value
        /// </summary>
        public string GetValue(ThemeType type)
        {
            // Youth selects theme2; Classic and any other value fall back to theme1.
            switch (type)
            {
                case ThemeType.Classic: return  theme1;
                case ThemeType.Youth: return theme2;
                default: return theme1;
            }
        }

        /// <summary>
        /// 获取当前用户使用的主题的value
        /// </summary>
        public string GetValue()
        {
            // Reads SettingCfg.theme at call time, so the result follows the current theme setting
            // and is not fixed when the row loads.
            return GetValue(SettingCfg.theme);
        }

        /// <summary>
        /// 获取指定主题的Color
        /// </summary>
        public Color GetColor(ThemeType theme)
        {
            Color c;
            // Parses HTML-style colors such as "#FF0000" or "#FF000080", as well as color names.
            // The success flag is not checked, so the parsed color is returned as is.
            ColorUtility.TryParseHtmlString(GetValue(theme), out c);
            return c;
        }

        /// <summary>
        /// 获取当前用户使用的主题的Color
        /// </summary>
        public Color GetColor()
        {
            return GetColor(SettingCfg.theme);
        }

        /// <summary>
        /// 通过ID获取颜色对应id为Color或SpriteName的theme值
        /// </summary>
        public static string GetColorStr(int id)
        {
            // Returns the raw string for the current theme. An unknown id returns an empty string,
            // which callers can test for, instead of calling GetData.
            if (data.ContainsKey(id))
                return GetData(id).GetValue();
            else
                return "";
        }

        /// <summary>
        /// 通过ID获取图片id为SpriteName的theme值
        /// </summary>
        public static string GetSpriteName(int id)
        {
            // Uses the same lookup as GetColorStr. The separate name only tells what kind of value
            // the caller expects.
            if (data.ContainsKey(id))
                return GetData(id).GetValue();
            else
                return "";
        }

        /// <summary>
        /// 通过ID获取语言id为Color或SpriteName的theme值
        /// </summary>
        public static int GetLanguageId(int id)
        {
            // Parses the value as a float and then truncates it, so "12.0" gives 12 and "12.9"
            // also gives 12. Non-numeric text throws FormatException. An unknown id returns 0.
            if (data.ContainsKey(id))
                return (int)float.Parse(GetData(id).GetValue());
            else
                return 0;
        }

        /// <summary>
        /// 获取该预制类型名称的UI主题列表
        /// </summary>
        /// <param name="prefab">预制名称</param>
        public static List<TUITheme> GetUIThemeList(string prefab)
        {
            // Returns the cached list object itself, so changes to it affect later calls. An
            // unknown prefab gets a new empty list each time, which is not stored in the cache.
            if (uiThemeDic.ContainsKey(prefab))
            {
                return uiThemeDic[prefab];
            }
            else
            {
                return new List<TUITheme>();
            }
        }
        /// <summary>
        /// 初始化这个UI的主题字典
        /// </summary>
        public static void InitUIThemeDic()
        {
            // The returned row is discarded. The loop below reads data only after this call has
            // run.
            GetData(1);

            foreach (TUITheme theme in data.Values)
            {
                // Ids below 100 are the global entries addressed by the constants above. They are
                // read by id and are not grouped by prefab.
                if (theme.id < 100)
                {//总表不存TUI表
                    continue;
                }

                // Creates the list the first time a prefab appears. Within each list, rows keep
                // the dictionary's enumeration order.
                if (!uiThemeDic.ContainsKey(theme.prefab))
                {
                    uiThemeDic[theme.prefab] = new List<TUITheme>();
                }
                uiThemeDic[theme.prefab].Add(theme);
            }
        }


        #endregion

        #region Static
        public static readonly string fileName = "ui_theme";
        #endregion
    }
}
