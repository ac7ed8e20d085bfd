/*
 * Defines a serializable exception type with no members of its own, offering the usual
 * constructors so callers can raise it with a message or wrap another exception.
 */
using System;
using System.Runtime.Serialization;

namespace Common
{
    /// <summary>
    /// 异常类
    /// </summary>
    [Serializable]
    public class ChineseCalendarException : Exception
    {
        public ChineseCalendarException(string msg) //错误信息型
            : base(msg)
        {
        }
        public ChineseCalendarException() //简单型
        {
        }
        /// <summary>
        /// The wrapped exception stays reachable through InnerException.
        /// </summary>
        public ChineseCalendarException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Runs when a serialized instance is read back, and only hands the stored data to the base
        /// Exception.
        /// </summary>
        protected ChineseCalendarException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }


    }



}
