/*
 * Holds effect settings (url, scale, time, loop) that callers can read but not set.
 */
namespace Com.Data
{
	public class TEffect : TData<TEffect>
	{
		public static readonly string fileName = "effect";

		public string url
		{
			get;
			protected set;
		}
		public float scale
		{
			get;
			protected set;
		}
		public float time
		{
			get;
			protected set;
		}
		public int loop
		{
			get;
			protected set;
		}
		/// <summary>
		/// Only a loop value of exactly 1 means looping.
		/// </summary>
		public bool isLoop
		{
			get
			{
				return loop == 1;
			}
		}

	}
}
