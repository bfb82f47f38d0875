/*
 * Keeps three base URL strings. They are static fields that are not readonly, so any code can
 * reassign them at runtime.
 */
namespace DORVOZA
{
    public static class Configure
    {

        public static string TestBaseURL = "http://api-test.chat.example";
        public static string ReleaseBaseURL = "http://test.chat.example";
        public static string BaseURL = "http://api.chat.example";
    }
}
