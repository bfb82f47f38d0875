/*
 * Wraps one received message and builds outgoing frames. Init reads the command number at head,
 * then copies the following length - 2 bytes into a fresh MemoryStream rewound to position 0 for
 * the handler to read. A null buffer in the constructor leaves cmd at -1 and no stream. Encode
 * lays out a two-byte length counting the command plus body, then a two-byte command id, then the
 * body.
 */
using System;
using System.IO;

namespace Com.Net
{
    public class NetData : INetData
    {
        private const byte EN_KEY = 9;
        private const byte EN_DATA = 81;
        private MemoryStream msd;
        private bool _isHandled;
        private int _m_Length;
        public bool isHandled
        {
            get { return _isHandled; }
            set { _isHandled = value; }
        }

        public int Length
        {
            get { return _m_Length; }
            set { _m_Length = value; }
        }

        public NetData(byte[] data, int head, int length)
        {
            if (data == null)
            {
                return;
            }
            Init(data, head, length);
        }

        int _cmd = -1;
        public int cmd { get { return _cmd; } }

        public void SetData(byte[] data,int head,int length)
        {
            Init(data, head, length);
        }

        private void Init(byte[] bodyBuffer, int head, int length)
        {
            _cmd = NetUtils.Byte2Int(bodyBuffer, head);
            this.Length = length;
            msd = new MemoryStream();
            // length includes the two command bytes, so it must be at least 2 and head + length
            // must lie inside the buffer.
            msd.Write(bodyBuffer, head + 2, length - 2);//去掉消息头
            msd.Position = 0;
        }

        public MemoryStream GetMemoryStream()
        {
            return msd;
        }

        public static byte[] Encode(MemoryStream msdata, short cmdId)
        {
            byte[] l_Len = new byte[2];
            byte[] l_CmdId = new byte[2];
            byte[] l_MsData = msdata.ToArray();
            // A 10-byte body gives a length field of 12 and a 14-byte frame.
            l_Len = NetUtils.Number2Bytes(2 + l_MsData.Length, 2);
            l_CmdId = NetUtils.Number2Bytes(cmdId, 2);
            byte[] p_ResDate = new byte[l_Len.Length + l_CmdId.Length + l_MsData.Length];
            l_Len.CopyTo(p_ResDate, 0);
            l_CmdId.CopyTo(p_ResDate, l_Len.Length);
            l_MsData.CopyTo(p_ResDate, l_Len.Length + l_CmdId.Length);
            return p_ResDate;
        }
    }
}
