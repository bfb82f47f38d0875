/*
 * Data record holding one unsigned number; it defines no lookups of its own.
 */
namespace Com.Data
{
	public class TGuessFunds : TData<TGuessFunds>
	{
		public static readonly string fileName = "guess_funds";
		
		private uint _number;

		public uint number { get => _number; protected set => _number = value; }
	}

}
