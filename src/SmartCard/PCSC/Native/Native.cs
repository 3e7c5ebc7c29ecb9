/*
 * Each public method widens its uint arguments to pointer-wide IntPtr with Long, calls the
 * matching PC/SC-lite export, narrows the out values back to uint or int, and turns the returned
 * long into an int with Result. Strings are sent as zero-terminated UTF-8 bytes by Text, and
 * reader names are read back byte for byte. The two public record classes are rebuilt on each call
 * into the private IO_REQUEST and READERSTATE, whose fields are IntPtr so that they follow the
 * platform's long width.
 */
namespace SmartCard.PCSC.Native
{
    #region using

    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    #endregion

    /// <summary>
    /// PC/SC calls over PC/SC-lite (libpcsclite.so.1). There every DWORD, LONG and handle is a C
    /// long, as wide as a pointer, and strings are 8-bit: the public methods keep the signatures
    /// their callers use and convert at this boundary.
    /// </summary>
    public static class Native
    {
        /// <summary>
        /// Loaded by name at the first call to any of the imports below.
        /// </summary>
        private const string PCSCLite = "libpcsclite.so.1";

        /// <summary>
        /// Reader state record as the callers use it; converted to PC/SC-lite's layout per call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SCARD_READERSTATE
        {
            public string szReader;
            public IntPtr pvUserData;
            public uint dwCurrentState;
            public uint dwEventState;
            public uint cbAtr;
            /// <summary>
            /// The callers' buffer holds 36 bytes, while the private READERSTATE holds 33;
            /// SCardGetStatusChange copies across at most the shorter count.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
            public byte[] rgbAtr = new byte[36];
        }

        /// <summary>
        /// Protocol header of a transmission.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SCARD_IO_REQUEST
        {
            public uint dwProtocol;
            public uint cbPciLength;

            /// <summary>
            /// Leaves protocol and length at zero. Request reads only dwProtocol and recomputes the
            /// length anyway.
            /// </summary>
            public SCARD_IO_REQUEST()
            {
            }

            public SCARD_IO_REQUEST(SCARDPROTOCOL protocol)
            {
                dwProtocol = (uint)protocol;
                // The size of the private pointer-wide header: 8 bytes in a 32-bit process and 16
                // in a 64-bit one.
                cbPciLength = (uint)Marshal.SizeOf(typeof(IO_REQUEST));
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct IO_REQUEST
        {
            public IntPtr dwProtocol;
            public IntPtr cbPciLength;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct READERSTATE
        {
            /// <summary>
            /// A pointer to a zero-terminated name in unmanaged memory, allocated and freed around
            /// each SCardGetStatusChange call.
            /// </summary>
            public IntPtr szReader;
            public IntPtr pvUserData;
            public IntPtr dwCurrentState;
            public IntPtr dwEventState;
            public IntPtr cbAtr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public byte[] rgbAtr;
        }

        #region PC/SC-lite

        /// <summary>
        /// Each import returns the C long result as IntPtr so that its width matches the platform.
        /// </summary>
        [DllImport(PCSCLite, EntryPoint = "SCardEstablishContext")]
        private static extern IntPtr EstablishContext(IntPtr dwScope, IntPtr pvReserved1, IntPtr pvReserved2, out IntPtr phContext);

        [DllImport(PCSCLite, EntryPoint = "SCardReleaseContext")]
        private static extern IntPtr ReleaseContext(IntPtr hContext);

        [DllImport(PCSCLite, EntryPoint = "SCardCancel")]
        private static extern IntPtr Cancel(IntPtr hContext);

        [DllImport(PCSCLite, EntryPoint = "SCardListReaders")]
        private static extern IntPtr ListReaders(IntPtr hContext, byte[] mszGroups, byte[] mszReaders, ref IntPtr pcchReaders);

        [DllImport(PCSCLite, EntryPoint = "SCardConnect")]
        private static extern IntPtr Connect(IntPtr hContext, byte[] szReader, IntPtr dwShareMode, IntPtr dwPreferredProtocols, out IntPtr phCard, out IntPtr pdwActiveProtocol);

        [DllImport(PCSCLite, EntryPoint = "SCardStatus")]
        private static extern IntPtr Status(IntPtr hCard, IntPtr szReaderName, ref IntPtr pcchReaderLen, ref IntPtr pdwState, ref IntPtr pdwProtocol, byte[] pbAtr, ref IntPtr pcbAtrLen);

        [DllImport(PCSCLite, EntryPoint = "SCardDisconnect")]
        private static extern IntPtr Disconnect(IntPtr hCard, IntPtr dwDisposition);

        [DllImport(PCSCLite, EntryPoint = "SCardControl")]
        private static extern IntPtr Control(IntPtr hCard, IntPtr dwControlCode, byte[] pbSendBuffer, IntPtr cbSendLength, byte[] pbRecvBuffer, IntPtr cbRecvLength, ref IntPtr lpBytesReturned);

        [DllImport(PCSCLite, EntryPoint = "SCardTransmit")]
        private static extern IntPtr Transmit(IntPtr hCard, ref IO_REQUEST pioSendPci, byte[] pbSendBuffer, IntPtr cbSendLength, ref IO_REQUEST pioRecvPci, byte[] pbRecvBuffer, ref IntPtr pcbRecvLength);

        [DllImport(PCSCLite, EntryPoint = "SCardBeginTransaction")]
        private static extern IntPtr BeginTransaction(IntPtr hCard);

        [DllImport(PCSCLite, EntryPoint = "SCardEndTransaction")]
        private static extern IntPtr EndTransaction(IntPtr hCard, IntPtr dwDisposition);

        [DllImport(PCSCLite, EntryPoint = "SCardGetStatusChange")]
        private static extern IntPtr GetStatusChange(IntPtr hContext, IntPtr dwTimeout, [In, Out] READERSTATE[] rgReaderStates, IntPtr cReaders);

        #endregion

        public static int SCardEstablishContext(uint dwScope, IntPtr pvReserved1, IntPtr pvReserved2, out IntPtr phContext)
        {
            return Result(EstablishContext(Long(dwScope), pvReserved1, pvReserved2, out phContext));
        }

        public static int SCardReleaseContext(IntPtr hContext)
        {
            return Result(ReleaseContext(hContext));
        }

        public static int SCardCancel(PCSCReaderManagerSafeContext hContext)
        {
            return Result(Cancel(hContext.Handle));
        }

        /// <summary>
        /// Lengths count 8-bit characters; each byte of a name becomes one char.
        /// </summary>
        public static int SCardListReaders(PCSCReaderManagerSafeContext hContext, string mszGroups, char[] mszReaders, ref uint pcchReaders)
        {
            // A null mszReaders passes a null buffer with length 0. This is the PC/SC way of
            // asking only for the required length, which comes back in pcchReaders.
            byte[] buffer = mszReaders == null ? null : new byte[mszReaders.Length];
            IntPtr length = Long(mszReaders == null ? 0 : (uint)mszReaders.Length);
            int result = Result(ListReaders(hContext.Handle, Text(mszGroups), buffer, ref length));
            pcchReaders = (uint)length;
            if (buffer != null)
                for (int i = 0; i < buffer.Length; i++)
                    mszReaders[i] = (char)buffer[i];
            return result;
        }

        public static int SCardConnect(PCSCReaderManagerSafeContext hContext, string szReader, uint dwShareMode, uint dwPreferredProtocols, out IntPtr phCard, out uint pdwActiveProtocol)
        {
            IntPtr protocol;
            // The active protocol arrives pointer-wide and is narrowed to uint after the call.
            int result = Result(Connect(hContext.Handle, Text(szReader), Long(dwShareMode), Long(dwPreferredProtocols), out phCard, out protocol));
            pdwActiveProtocol = (uint)protocol;
            return result;
        }

        public static int SCardStatus(PCSCCardSafeHandle hCard, IntPtr szReaderName, ref uint pcchReaderLen, ref uint pdwState, ref uint pdwProtocol, byte[] pbAtr, ref uint pcbAtrLen)
        {
            // Every in-out value is widened before the call and narrowed after it, whatever the
            // result.
            IntPtr readerLen = Long(pcchReaderLen), state = Long(pdwState), protocol = Long(pdwProtocol), atrLen = Long(pcbAtrLen);
            int result = Result(Status(hCard.Handle, szReaderName, ref readerLen, ref state, ref protocol, pbAtr, ref atrLen));
            pcchReaderLen = (uint)readerLen;
            pdwState = (uint)state;
            pdwProtocol = (uint)protocol;
            pcbAtrLen = (uint)atrLen;
            return result;
        }

        public static int SCardDisconnect(IntPtr hCard, uint dwDisposition)
        {
            return Result(Disconnect(hCard, Long(dwDisposition)));
        }

        public static int SCardControl(IntPtr hCard, uint dwControlCode, byte[] lpInBuffer, int cbInBufferSize, byte[] lpOutBuffer, uint cbOutBufferSize, ref int lpBytesReturned)
        {
            // The starting byte count is passed in and replaced by the count the library reports.
            IntPtr returned = new IntPtr(lpBytesReturned);
            int result = Result(Control(hCard, Long(dwControlCode), lpInBuffer, new IntPtr(cbInBufferSize), lpOutBuffer, Long(cbOutBufferSize), ref returned));
            lpBytesReturned = (int)returned;
            return result;
        }

        public static int SCardTransmit(PCSCCardSafeHandle hCard, SCARD_IO_REQUEST pioSendPci, byte[] pbSendBuffer, uint cbSendLength, SCARD_IO_REQUEST pioRecvPci, byte[] pbRecvBuffer, ref uint pcbRecvLength)
        {
            // A null pioRecvPci becomes a header with protocol 0. Both headers are built fresh, so
            // nothing is written back to the callers' objects.
            IO_REQUEST send = Request(pioSendPci), receive = Request(pioRecvPci);
            IntPtr length = Long(pcbRecvLength);
            int result = Result(Transmit(hCard.Handle, ref send, pbSendBuffer, Long(cbSendLength), ref receive, pbRecvBuffer, ref length));
            pcbRecvLength = (uint)length;
            return result;
        }

        public static int SCardBeginTransaction(PCSCCardSafeHandle hCard)
        {
            return Result(BeginTransaction(hCard.Handle));
        }

        public static int SCardEndTransaction(PCSCCardSafeHandle hCard, uint dwDisposition)
        {
            return Result(EndTransaction(hCard.Handle, Long(dwDisposition)));
        }

        public static int SCardGetStatusChange(PCSCReaderManagerSafeContext hContext, uint dwTimeout, [In, Out] SCARD_READERSTATE rgReaderStates, int cReaders)
        {
            // The name ends in its terminating zero already.
            byte[] name = Text(rgReaderStates.szReader);
            // READERSTATE holds a pointer, so the name bytes go to unmanaged memory that lives
            // until the finally block frees it, after the call returns.
            IntPtr reader = Marshal.AllocHGlobal(name.Length);
            try
            {
                Marshal.Copy(name, 0, reader, name.Length);
                // Only one record is built, from the single SCARD_READERSTATE given; its
                // dwEventState and cbAtr start at zero.
                var states = new[] { new READERSTATE {
                    szReader = reader, pvUserData = rgReaderStates.pvUserData,
                    dwCurrentState = Long(rgReaderStates.dwCurrentState), rgbAtr = new byte[33] } };
                // An infinite wait is (uint)-1 for the callers and INFINITE (0xFFFFFFFF) here too.
                int result = Result(GetStatusChange(hContext.Handle, Long(dwTimeout), states, new IntPtr(cReaders)));
                // Results are written into the caller's object; as a class it is shared by
                // reference, so the caller sees them.
                rgReaderStates.dwEventState = (uint)states[0].dwEventState;
                rgReaderStates.cbAtr = (uint)states[0].cbAtr;
                // Copies cbAtr bytes, but no more than the 33 received: a cbAtr of 20 copies 20
                // bytes, and a cbAtr of 40 copies 33.
                Array.Copy(states[0].rgbAtr, rgReaderStates.rgbAtr, Math.Min(states[0].rgbAtr.Length, (int)rgReaderStates.cbAtr));
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(reader);
            }
        }

        /// <summary>
        /// cbPciLength is always the size of IO_REQUEST, whatever the caller's object held.
        /// </summary>
        private static IO_REQUEST Request(SCARD_IO_REQUEST request)
        {
            return new IO_REQUEST
            {
                dwProtocol = Long(request == null ? 0 : request.dwProtocol),
                cbPciLength = new IntPtr(Marshal.SizeOf(typeof(IO_REQUEST)))
            };
        }

        /// <summary>
        /// On 64-bit the value is zero-extended, so 0xFFFFFFFF stays 4294967295. On 32-bit it is
        /// reinterpreted as an int, so 0xFFFFFFFF becomes -1, which has the same 32 bits.
        /// </summary>
        private static IntPtr Long(uint value)
        {
            return IntPtr.Size == 8 ? new IntPtr(value) : new IntPtr(unchecked((int)value));
        }

        private static int Result(IntPtr value)
        {
            // Keeps the low 32 bits: a 64-bit result of 0x0000000080100002 becomes the int with
            // bits 0x80100002, as a 32-bit return would give.
            return unchecked((int)value.ToInt64());
        }

        private static byte[] Text(string value)
        {
            // Appends the terminating zero before encoding. A null stays null and reaches the
            // library as a null pointer.
            return value == null ? null : Encoding.UTF8.GetBytes(value + "\0");
        }
    }
}
