/*
 * Exception types for reader-manager and card operations. Both derive from ApplicationException,
 * are marked serializable, and carry a message with an optional inner exception; PCSCCardException
 * also has the constructor used when an instance is deserialized.
 */
namespace SmartCard.PCSC
{
    #region using

    using System;
    using System.Runtime.Serialization;

    #endregion

    [Serializable]
    public class PCSCReadersManagerException : ApplicationException
    {
        public PCSCReadersManagerException() : base() { }
        public PCSCReadersManagerException(string message) : base(message) { }
        /// <summary>
        /// Reuses the inner exception's message, so the inner exception must not be null.
        /// </summary>
        public PCSCReadersManagerException(Exception innerException) : base(innerException.Message, innerException) { }
        public PCSCReadersManagerException(string message, Exception innerException) : base(message, innerException) { }
    }

    [Serializable]
    public class PCSCCardException : ApplicationException
    {
        public PCSCCardException() : base() { }
        public PCSCCardException(string message) : base(message) { }
        /// <summary>
        /// Same as above: the message is copied from the inner exception, so it must not be null.
        /// </summary>
        public PCSCCardException(Exception innerException) : base(innerException.Message, innerException) { }
        public PCSCCardException(string message, Exception innerException) : base(message, innerException) { }
        public PCSCCardException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
