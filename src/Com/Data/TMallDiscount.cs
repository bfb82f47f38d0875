/*
 * Holds one row of the mall_discount table: an item type, id and count, a server limit, a money
 * type with before and real amounts, and a description. It has no logic of its own, and the
 * constants name the three moneyType codes.
 */
namespace Com.Data
{
    public class TMallDiscount : TData<TMallDiscount>
    {
        /// <summary>
        /// Setters are protected, so code outside this class and its subclasses cannot assign these
        /// values.
        /// </summary>
        private int _id;
        public int id { get { return _id; } protected set { _id = value; } }
        private int _itemType;
        public int itemType { get { return _itemType; } protected set { _itemType = value; } }
        private int _itemId;
        public int itemId { get { return _itemId; } protected set { _itemId = value; } }
        private int _limitServer;
        public int limitServer { get { return _limitServer; } protected set { _limitServer = value; } }
        private int _itemNumber;
        public int itemNumber { get { return _itemNumber; } protected set { _itemNumber = value; } }
        private int _moneyType;
        public int moneyType { get { return _moneyType; } protected set { _moneyType = value; } }
        private int _moneyBefore;
        public int moneyBefore { get { return _moneyBefore; } protected set { _moneyBefore = value; } }
        private int _moneyReal;
        public int moneyReal { get { return _moneyReal; } protected set { _moneyReal = value; } }
        private string _description;
        public string description { get { return _description; } protected set { _description = value; } }

        public TMallDiscount()
        {
        }

        /// <summary>
        /// Static, read-only table name, following the same pattern as the other row classes here.
        /// </summary>
        public readonly static string fileName = "mall_discount";

        // moneyType values.
        public const int USE_MONEY = 1;
        public const int USE_BALLON = 2;
        public const int USE_CANDY = 3;
    }
}
