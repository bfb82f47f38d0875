/*
 * Holds MQTT connection details from a reply: Read takes host, port and token from the "data"
 * object as strings, and the properties expose them read-only.
 */
using UnityEngine;
using DORVOZA.Common.Network;

namespace DORVOZA.Common.HttpRequest
{
    public class GetMqttIP2C : IHttpMsg
    {
        string mIp;
        string mPort;
        string mToken;

        public void Read(LitJson.JsonData jd)
        {
            LitJson.JsonData json = jd["data"];
            IP = json["host"].ToString();
            // Port stays a string, so a numeric JSON port becomes its decimal text.
            Port = json["port"].ToString();
            Token = json["token"].ToString();
        }

        public string IP
        {
            get { return mIp; }
            private set { mIp = value; }
        }

        public string Port
        {
            get { return mPort; }
            private set { mPort = value; }
        }

        public string Token
        {
            get { return mToken; }
            private set { mToken = value; }
        }
    }
}
