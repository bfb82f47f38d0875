/*
 * Builds request URLs from the configured base address and "name=value" query pairs, with an
 * optional timestamp and MD5 signature. It converts implicitly to string so it can be passed where
 * HttpUtil expects a URL string.
 */
using UnityEngine;
using System.Text;

namespace DORVOZA.Common.Network
{
    public class URL
    {
        /// <summary>
        /// Read once when the type initializes, so a later change to Configure.BaseURL does not
        /// affect URLs built afterwards.
        /// </summary>
        public static string prefix = Configure.BaseURL;

        private string uid;     //用来加密

        public URL(string http) : this(http,Userself.Instance.UserBase.Uuid){}

        /// <summary>
        /// Field initializers run before the constructor body, so the base prefix is already
        /// present when http is appended.
        /// </summary>
        private StringBuilder url = new StringBuilder(prefix);
        public URL(string http,string uid)
        {
            url.Append(http);
            // client_id follows http with no separator, so any "?" has to come from http itself.
            url.Append("client_id=" + NetworkBase.Instance.Network.Fngid);
            Add("server_id", NetworkBase.Instance.Network.ServerId);
            Add("platform_id", NetworkBase.Instance.Network.Fnpid);
            Add("uid",uid);
            this.uid = uid;
        }

        public URL(string http,string[] name,string[] nameValue)
        {
            url.Append(http);
            // The first pair is written without "&" and the rest go through Add. The loop counts
            // by nameValue, so name needs at least as many entries.
            url.Append(name[0]);
            url.Append("=");
            url.Append(nameValue[0]);
            for (int i = 1; i < nameValue.Length; i++)
            {
                Add(name[i],nameValue[i]);
            }
        }

        public void Add( string name, string nameValue)
        {
            // Values are appended exactly as given, without URL encoding.
            url.Append("&");
            url.Append(name);
            url.Append("=");
            url.Append(nameValue);
        }

        public void AddTsAndMd5()
        {
            string ts = HttpApi.GetNowTimeStamp().ToString();
            StringBuilder str = new StringBuilder();
            // The signed string joins client, platform, server, uid, timestamp and client key in
            // this fixed order, which differs from the order of the query parameters.
            str.Append(NetworkBase.Instance.Network.Fngid);
            str.Append(NetworkBase.Instance.Network.Fnpid);
            str.Append(NetworkBase.Instance.Network.ServerId);
            str.Append(uid);
            str.Append(ts);
            str.Append(NetworkBase.Instance.Client_Key);
            Add("ts",ts);
            Add("sign" ,CreateMD5.StrToMD5(str.ToString()));
        }
        public override string ToString()
        {
            return url.ToString();
        }

        public static implicit operator string(URL url)
        {
            return url.ToString();
        }
    }
}
