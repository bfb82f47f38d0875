/*
 * Maps a credit score to a description by score bands, where each row's score list holds an
 * inclusive lower and upper bound.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Data
{
	public class TCreditScore : TData<TCreditScore>
	{
        public static readonly string fileName = "credit_score";

        private List<int> _score;
        public List<int> score
        {
            get { return _score; }
            protected set { _score = value; }
        }

        private string _desc;
        public string desc
        {
            get { return _desc; }
            protected set { _desc = value; }
        }

        /// <summary>
        /// Returns desc of the first enumerated row whose inclusive band holds score, so band [60,
        /// 79] matches both 60 and 79. Returns "" when no band matches. Each row's score list needs
        /// at least two entries.
        /// </summary>
        public static string GetDesc(int score)
        {
            string ret = "";

            foreach (var item in data.Values)
            {
                if (score >= item.score[0] && score <= item.score[1])
                {
                    ret = item.desc;

                    break;
                }
            }

            return ret;
        }

    }
}
