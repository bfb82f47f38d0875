/*
 * Serializable exception that takes a message and an optional inner exception, adding nothing
 * beyond the base Exception constructors.
 */
using System;

namespace DORVOZA.CCHalf.Util
{
    /// <summary>
    /// 自定义异常类
    /// </summary>
    [Serializable()]
    public class CSEventException : Exception
    {
        public CSEventException(string message) : base(message) { }
        public CSEventException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
