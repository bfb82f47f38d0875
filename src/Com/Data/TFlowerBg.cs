using UnityEngine;

namespace Com.Data
{
	public class TFlowerBg : TData<TFlowerBg>
	{
        public static readonly string fileName = "flower_bg";

        private int _time;
        public int time
        {
            get { return _time; }
            protected set { _time = value; }
        }

        private string _color;
        public string color
        {
            get { return _color; }
            protected set { _color = value; }
        }

        /// <summary>
        /// time is in minutes of the day. Rows must be keyed 1..Count in ascending time, or data[i]
        /// throws. Row i covers [time_i, time_{i+1}), and the last row wraps round to the first
        /// row's time plus 1440. For example, with rows at 360 and 1080, time 1200 picks row 2,
        /// while time 100 also picks row 2.
        /// </summary>
        public static Color GetCurrentBg(int time)
        {
            Color c;
            string color = "#FFFFFF";
            int hour = time / 60;
            for (int i = 1; i <= data.Count; i++)
            {
                if ( i == data.Count )
                {
                    if ((time >= data[i].time && time < data[1].time + 1440) || time < data[1].time)
                        color = data[i].color;
                }
                else 
                {
                    if (time >= data[i].time && time < data[i + 1].time)
                        color = data[i].color;
                }
            }
            ColorUtility.TryParseHtmlString(color, out c);
            return c;
        }

    }
}
