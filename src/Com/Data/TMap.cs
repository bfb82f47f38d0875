/*
 * Holds one row of the all_scene table: a type value, a client string and min/max bounds on X and
 * Y for both the map and the camera. Unlike the other row classes here, every setter is public, so
 * any code can change a loaded row.
 */
namespace Com.Data
{
    public class TMap : TData<TMap>
    {
        // type 地图类型

        private float _type;
        public float type { get { return _type; } set { _type = value; } }

        private string _client;
        public string client { get { return _client; } set { _client = value; } }

        /// <summary>
        /// Each axis is stored as a separate min and max pair, and nothing here checks that min is
        /// not greater than max.
        /// </summary>
        private float _minMapX;
        public float minMapX { get { return _minMapX; } set { _minMapX = value; } }
        private float _maxMapX;
        public float maxMapX { get { return _maxMapX; } set { _maxMapX = value; } }

        private float _minMapY;
        public float minMapY { get { return _minMapY; } set { _minMapY = value; } }
        private float _maxMapY;
        public float maxMapY { get { return _maxMapY; } set { _maxMapY = value; } }

        private float _minCameraX;
        public float minCameraX { get { return _minCameraX; } set { _minCameraX = value; } }
        private float _maxCameraX;
        public float maxCameraX { get { return _maxCameraX; } set { _maxCameraX = value; } }

        private float _minCameraY;
        public float minCameraY { get { return _minCameraY; } set { _minCameraY = value; } }
        private float _maxCameraY;
        public float maxCameraY { get { return _maxCameraY; } set { _maxCameraY = value; } }


        public TMap()
        {
        }

        public readonly static string fileName = "all_scene";
    }
}
