/*
 * Turns a string, a file or a byte array into its MD5 digest written as 32 lowercase hex
 * characters, two per byte. The file and byte-array variants catch any exception, log it through
 * SystemLog.Info and return null, while the string variant lets exceptions reach the caller.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DORVOZA.Common
{
    public static class CreateMD5
    {
        public static string StrToMD5(string str)
        {
            // The text is hashed as UTF-8, so the same string always gives the same digest;
            // HeadSpriteMgr uses this to map each key to one stable local file name.
            byte[] b = Encoding.UTF8.GetBytes(str);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] b2 = md5.ComputeHash(b);
            string ret = "";
            for (int i = 0; i < b2.Length; i++)
            {
                // Format "x2" pads each byte to two digits, e.g. 0x0A becomes "0a", so the 16-byte
                // digest always yields 32 characters.
                ret += b2[i].ToString("x2");
            }

            return ret.ToLower();
        }

        public static string GetMD5HashFromFile(string fileName)
        {
            try
            {
                // FileShare.ReadWrite lets the file be opened even while another stream has it
                // open for writing.
                FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                SystemLog.Info("获取文件md5失败：" + ex.ToString());
                // Null signals failure, so callers must check the result before using it.
                return null;
            }
        }
        public static string GetMD5HashFromByte(byte[] data)
        {
            try
            {
                MemoryStream file = new MemoryStream(data);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                SystemLog.Info("获取文件md5失败：" + ex.ToString());
                return null;
            }
        }
    }
}
