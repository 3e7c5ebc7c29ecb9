/*
 * Exception type with message-only and message-plus-inner constructors that pass straight to
 * Exception.
 */
using System;

namespace privedex
{
    public class STMF103Exception : Exception
    {
        public STMF103Exception(String message)
            : base(message)
        {

        }

        public STMF103Exception(String message, Exception inner)
            : base(message, inner)
        {

        }
    }
}
