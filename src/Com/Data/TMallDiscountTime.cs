/*
 * Holds one discount window per row as "hours:minutes:seconds" start and end strings and answers
 * time questions against the server clock. GetTickByTime and GetCurRound both place those clock
 * times on the server's current date, which is built from World.serverTick in seconds, so every
 * comparison stays within one day. Rows are read as data[id], and GetCurRound expects ids to run
 * from 1 to the row count.
 */
using System;
namespace Com.Data
{
    public class TMallDiscountTime : TData<TMallDiscountTime>
    {
        private string _timeStart_t;
        public string timeStart_t { get { return _timeStart_t; } protected set { _timeStart_t = value; } }
        private string _timeEnd_t;
        public string timeEnd_t { get { return _timeEnd_t; } protected set { _timeEnd_t = value; } }

        public static int GetDiscountTime()
        {
            // The number of windows is simply the row count.
            return data.Count;
        }

        public static string GetStartTime(int id)
        {
            string[] arr = new string[3];
            arr = data[id].timeStart_t.Split(':');
            // Drops the seconds part, for example "09:30:00" becomes "09:30".
            return string.Format("{0}:{1}", arr[0], arr[1]);
        }

        public static long GetTickByTime(int id)
        {
            string[] arr = new string[3];
            arr = data[id].timeStart_t.Split(':');
            DateTime now = CommonUtils.GetDateTimeBySecond(World.serverTick / 1000);
            // int.Parse throws if a part is not a number, and the string needs at least three
            // colon-separated parts.
            DateTime startTime = new DateTime(now.Year, now.Month, now.Day, int.Parse(arr[0]), int.Parse(arr[1]), int.Parse(arr[2]));
            // Seconds to the start, wrapped modulo one day; C# remainder keeps the sign, so a
            // start already passed is shifted to the next day, e.g. 09:00 start at 10:00 gives 82800.
            long elapsDay = (((startTime.Ticks - now.Ticks)) / 10000000 % 86400L + 86400L) % 86400L;
            return elapsDay;
        }

        public static int GetCurRound()
        {
            int round = 0;
            DateTime endTime;
            string[] arr = new string[3];
            DateTime now = CommonUtils.GetDateTimeBySecond(World.serverTick / 1000);
            // Ids 1 through data.Count must all exist, because data[i] is indexed directly.
            for (int i = 1; i <= data.Count; i++)
            {
                arr = data[i].timeEnd_t.Split(':');
                endTime = new DateTime(now.Year, now.Month, now.Day, int.Parse(arr[0]), int.Parse(arr[1]), int.Parse(arr[2]));
                // Keeps the highest id whose end time today has passed, or 0 if none has; for
                // example, ends at 12:00:00 and 18:00:00 checked at 15:00 give 1.
                if(now.Ticks>endTime.Ticks)
                {
                    if(i>round)
                    {
                        round = i;
                    }
                }
            }
            return round;
        }

        public TMallDiscountTime()
        {
        }

        public readonly static string fileName = "mall_discount_time";
    }
}
