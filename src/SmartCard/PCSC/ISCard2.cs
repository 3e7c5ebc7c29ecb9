/*
 * Extends ISCard with Control, which returns output through out and a length through ref, plus raw
 * context and card handles and the active protocol.
 */
using System;
namespace SmartCard.PCSC
{
    public interface ISCard2 : ISCard
    {
        void Control(uint ControlCode, byte[] input, out byte[] output, ref int out_length);

        IntPtr ContextHandle
        {
            get;
        }

        IntPtr CardHandle
        {
            get;
        }

        SCARDPROTOCOL ActiveProtocol
        {
            get;
        }
    }
}
