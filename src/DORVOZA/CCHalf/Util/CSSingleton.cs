/*
 * Lazily creates one shared instance of T on first Instance access, and constructing it runs the
 * virtual InitAuto. Init, Reset and OnDestroy are empty hooks that callers invoke themselves.
 */
namespace DORVOZA.CCHalf.Util
{
    public class CSSingleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }

        protected CSSingleton()
        {
            InitAuto();
        }

        public virtual void InitAuto()
        {
        }

        public virtual void Init()
        {
        }

        public virtual void Reset()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
