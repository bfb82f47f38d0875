/*
 * Holds one row of the name_color table, with the name and outline colors kept as strings and an
 * img string; GetColorCount reports how many rows are loaded.
 */
namespace Com.Data
{
    public class TNameColor : TData<TNameColor>
    {
        private int _id;
        public int id { get { return _id; } protected set { _id = value; } }
        private string _name_color;
        public string name_color { get { return _name_color; } protected set { _name_color = value; } }
        private string _outline_color;
        public string outline_color { get { return _outline_color; } protected set { _outline_color = value; } }
        private string _img;
        public string img { get { return _img; } protected set { _img = value; } }
        public static int GetColorCount()
        {
            // Counts rows, not distinct colors, so duplicate colors are each counted.
            return data.Count;
        }

        public TNameColor()
        {
        }

        public readonly static string fileName = "name_color";
    }
}
