/*
 * Declares the enumerations and the card interface for talking to a PC/SC reader: the share-mode,
 * protocol, disposition and reader-state types feed the ISCard methods. ISCard covers connecting,
 * sending commands either as IAPDUCommand objects or from raw header fields, transactions, state
 * queries and a state-change event.
 */
using System;
namespace SmartCard.PCSC
{
    public enum SCARDSHAREMODE
    {
        SHARE_EXCLUSIVE = 1,
        SHARE_SHARED = 2,
        SHARE_DIRECT = 3,
    }

    public enum SCARDPROTOCOL
    {
        PROTOCOL_UNDEFINED = 0x00000000,
        PROTOCOL_T0 = 0x00000001,
        PROTOCOL_T1 = 0x00000002,
    }

    public enum SCARDDISPOSITION
    {
        LEAVE_CARD = 0,
        RESET_CARD = 1,
        UNPOWER_CARD = 2,
        EJECT_CARD = 3,
    }

    /// <summary>
    /// Each value other than STATE_UNAWARE is a single bit, so states combine; for example
    /// STATE_CHANGED | STATE_PRESENT is 0x22.
    /// </summary>
    [Flags]
    public enum SCARDREADERSTATE
    {
        /// <summary>
        /// Because STATE_UNAWARE is zero, masking cannot detect it, and HasFlag with it always
        /// returns true.
        /// </summary>
        STATE_UNAWARE    = 0x00000000,
        STATE_IGNORE     = 0x00000001,
        STATE_CHANGED    = 0x00000002,
        STATE_UNKNOWN    = 0x00000004,
        STATE_UNAVAILABLE = 0x00000008,
        STATE_EMPTY      = 0x00000010,
        STATE_PRESENT    = 0x00000020,
        STATE_ATRMATCH   = 0x00000040,
        STATE_EXCLUSIVE  = 0x00000080,
        STATE_INUSE      = 0x00000100,
        STATE_MUTE       = 0x00000200,
        STATE_UNPOWERED  = 0x00000400,
    }

    public delegate void SCardReaderStateChangedDelegate(object sender, SCardReaderStateChangedArg e);

    public interface ISCard
    {
        /// <summary>
        /// Connects to card
        /// </summary>
        string Connect(SCARDSHAREMODE shareMode, SCARDPROTOCOL protocol, uint connectType);

        /// <summary>
        /// Connects to card
        /// </summary>
        string Connect(SCARDSHAREMODE shareMode, SCARDPROTOCOL protocol);

        /// <summary>
        /// Disconnects from card
        /// </summary>
        void Disconnect(SCARDDISPOSITION disposition);

        /// <summary>
        /// Resets the card
        /// </summary>
        void Reconnect(SCARDDISPOSITION disposition);

        /// <summary>
        /// Transmits an APDU command and returns an answer
        /// </summary>
        IAPDUAnswer Transmit(IAPDUCommand command);

        /// <summary>
        /// Takes the extended command, which carries the short LcEx alongside the byte Lc.
        /// </summary>
        IAPDUAnswer TransmitExtended(IAPDUCommandExtended command);
        /// <summary>
        /// Transmits an APDU command and returns an answer
        /// </summary>
        IAPDUAnswer RunCommand(byte CLA, byte INS, byte P1, byte P2, byte Lc, short Le, byte[] Data);

        /// <summary>
        /// Unlike RunCommand, Lc here is a short rather than a byte.
        /// </summary>
        IAPDUAnswer RunCommandExtended(byte CLA, byte INS, byte P1, byte P2, short Lc, short Le, byte[] Data);

        void BeginTransaction();

        void EndTransaction(SCARDDISPOSITION disposition);

        /// <summary>
        /// Returns a raw uint rather than a SCARDREADERSTATE value.
        /// </summary>
        uint GetState(bool waitUntilChange);

        string ReaderName
        {
            get;
        }

        string Atr
        {
            get;
        }

        event SCardReaderStateChangedDelegate SCardReaderStateChanged;
    }
}
