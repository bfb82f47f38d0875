/*
 * Checks and cleans user text. SetWorldFilters must run before the word methods, which loop over
 * wordFilters and would throw while it is still null. The character check allows ASCII letters and
 * digits, 0x4E00–0x9FBB, 0xFF00–0xFFEF and 0x3000–0x303F only.
 */
using UnityEngine;

namespace Com.Data
{
	public class TFilter
	{
        public static string common_word = "";
        private static string[] wordFilters;
        /// <summary>
        /// Stores a trimmed copy of each word. Blank entries become "" and the word checks skip
        /// them.
        /// </summary>
        public static void SetWorldFilters(string[] words)
        {
            wordFilters = new string[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                wordFilters[i] = words[i].Trim();
            }
        }

        private static char[] chFilters = new char[] { '`', '~', '!', '@', '#', '$', '%', '^', '&', '*', '-', '+', '.', ',', '/', '?' };
        private static bool isLegalChar(char c)
        {
            bool isLegal;
            isLegal = (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= 0x4e00 && c <= 0x9fbb) || (c >= 0xff00 && c <= 0xffef) || (c >= 0x3000 && c <= 0x303f);
            return isLegal;
        }

        /// <summary>
        /// Returns true at the first character outside isLegalChar's ranges, so a space or '!'
        /// fails. An empty string returns false.
        /// </summary>
        public static bool IsIllegalText(string text)
        {
            char[] chars = text.ToCharArray();
            bool isIllegal;
            for (int i = 0; i < chars.Length; i++)
            {
                isIllegal = !isLegalChar(chars[i]);
                if (isIllegal)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uses substring matching, so a filter word inside a longer word also counts.
        /// </summary>
        public static bool IsContainFilterWord(string text)
        {
            for (int i = 0; i < wordFilters.Length; i++)
            {
                if (text.Contains(wordFilters[i]) && wordFilters[i] != "")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns text with the first matching filter word appended after a marker, or null when
        /// no word matches.
        /// </summary>
        public static string GetFilterWord(string text)
        {
            for (int i = 0; i < wordFilters.Length; i++)
            {
                if (text.Contains(wordFilters[i]) && wordFilters[i] != "")
                {
                    return text + ",contain filter word:" + wordFilters[i];
                }
            }
            return null;
        }

        /** 文本过滤 */
        public static string TextFilter(string text)
        {
            // Each filter word, in list order, is replaced everywhere by the string
            // TLanguage.GetContent(240595) returns. Later words are checked against the text
            // already replaced.
            for (int i = 0; i < wordFilters.Length; i++)
            {
                if (text.Contains(wordFilters[i]) && wordFilters[i] != "")
                {
                    text = text.Replace(wordFilters[i], TLanguage.GetContent(240595));
                }
            }
            return text;
        }
    }
}
