/*
 * Data record pairing an int id with a name; it defines no lookups.
 */
namespace Com.Data
{
	public class TItemsType : TData<TItemsType>
	{
		public static readonly string fileName = "items_type";
		
		private int _id;
		
		private string _name;
		
		public int id { get => _id; protected set => _id = value; }

		public string name { get => _name; protected set => _name = value; }
	}
}
