/*
 * Holds one music table row: a volume, a path and a type code, all read-only from outside because
 * the setters are protected.
 */
namespace Com.Data
{
	public class TSound : TData<TSound>
	{
		// 文件名
		public static readonly string fileName = "music";

		// ------ fields ------
		// 音量
		private float _volume;
		public float volume
		{
			get { return _volume; }
			protected set { _volume = value; }
		}

		private string _path;
		public string path
		{
			get { return _path; }
			protected set { _path = value; }
		}
		
		// 0普通音效，1系统音效，2蛇头蛇身音效
		private int _type;
		public int type
		{
			get { return _type; }
			protected set { _type = value; }
		}
	}
}
