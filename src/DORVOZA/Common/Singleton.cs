/*
 * Gives each type T one shared instance, created eagerly, in Instance.
 */
namespace DORVOZA.Common
{
    public class Singleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }
}
