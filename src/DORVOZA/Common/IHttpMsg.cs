using LitJson;

namespace DORVOZA.Common
{
    /// <summary>
    /// A reply of the chat HTTP API, filled from the parsed JSON by HttpUtil.
    /// </summary>
    public interface IHttpMsg
    {
        void Read(JsonData jd);
    }
}
