/*
 * Exception type for protocol errors, carrying a message and optionally the exception that caused
 * it.
 */
namespace QuanoVex
{
    #region using

    using System;

    #endregion
    /// <summary>
    /// Protocol error
    /// </summary>
    public class BERException : Exception
    {
        public BERException(string message) : base(message) { }
        public BERException(string message, Exception innerException) : base(message, innerException) { }
    }
}
