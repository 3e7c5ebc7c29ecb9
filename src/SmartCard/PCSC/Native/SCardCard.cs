/*
 * Wraps one PC/SC reader as a card connection. Connect opens a handle through SCardConnect, reads
 * the ATR with SCardStatus, and records the share mode and negotiated protocol. Transmit,
 * TransmitExtended, Control, the transaction calls and Reconnect then reuse these. Commands are
 * serialized into short or extended APDU byte arrays, sent with SCardTransmit, and split back into
 * data plus the two trailing status bytes. Every native call goes through TESTRESULT, which turns
 * a nonzero result into a PCSCCardException. GetState works on reader state through the context
 * rather than the card handle, so it can run before any Connect.
 */
namespace SmartCard.PCSC.Native
{
    #region using

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Text;

    #endregion
    /// <summary>
    /// PCSC card
    /// </summary>
    public class PCSCCard : ISCard2, ISCard
    {
        #region Fields

        /// <summary>
        /// Reader name passed to SCardConnect, also used as the category of every Debug message.
        /// </summary>
        private string _readerName;
        private PCSCReaderManagerSafeContext _context;
        /// <summary>
        /// Null until the first Connect, and closed after Disconnect, so calls that use it need a
        /// live connection.
        /// </summary>
        private PCSCCardSafeHandle _card = null;
        /// <summary>
        /// Kept from the last Connect so Reconnect can reopen with the same mode.
        /// </summary>
        private SCARDSHAREMODE _shareMode = SCARDSHAREMODE.SHARE_SHARED;
        /// <summary>
        /// Protocol the reader actually negotiated, not the requested mask; it selects the send
        /// header in both transmit methods and is what Reconnect asks for.
        /// </summary>
        private SCARDPROTOCOL _activeProtocol = SCARDPROTOCOL.PROTOCOL_UNDEFINED;
        /// <summary>
        /// Hex ATR of the connected card, empty before Connect and after Disconnect.
        /// </summary>
        private string _atr = string.Empty;
        /// <summary>
        /// Information about card
        /// </summary>
        private Native.SCARD_READERSTATE _state = new Native.SCARD_READERSTATE();
        #endregion

        #region Events

        /// <summary>
        /// State if reader has been changed
        /// </summary>
        public event SCardReaderStateChangedDelegate SCardReaderStateChanged;
        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Construtctor
        /// </summary>
        public PCSCCard(PCSCReaderManagerSafeContext context, string readerName)
        {
            _context = context;
            _readerName = readerName;
            // GetState passes this structure to SCardGetStatusChange, which identifies the reader
            // by this name.
            _state.szReader = readerName;
        }
        #endregion
        #region EventHandlers

        /// <summary>
        /// Relays a state change to subscribers with this card as sender; with no subscribers
        /// nothing happens.
        /// </summary>
        private void StateWatcher_SCardReaderStateChanged(object sender, SCardReaderStateChangedArg e)
        {
            if (SCardReaderStateChanged != null) SCardReaderStateChanged(this, e);
        }
        #endregion

        #region Class functions
        /// <summary>
        /// Returns name of reader
        /// </summary>
        public override string ToString()
        {
            return ReaderName;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Current context handle
        /// </summary>
        public PCSCReaderManagerSafeContext Context { get { return _context; } }
        #endregion

        #region Function

        /// <summary>
        /// Connect to the card using direct access
        /// </summary>
        /// <returns>Card ATR</returns>
        public string Connect(SCARDSHAREMODE shareMode, SCARDPROTOCOL protocol, uint connectType)
        {
            IntPtr cardHandle = IntPtr.Zero;
            UInt32 activeProtocol = 0;
            Debug.WriteLine("Connecting...", _readerName);
            // TESTRESULT throws before any field is changed, so a failed connect leaves the stored
            // handle, mode, protocol and ATR as they were.
            TESTRESULT(Native.SCardConnect(_context, _readerName, (UInt32)shareMode, (UInt32)protocol, out cardHandle, out activeProtocol));
            _card = new PCSCCardSafeHandle(cardHandle, true);
            _shareMode = shareMode;
            _activeProtocol = (SCARDPROTOCOL)activeProtocol;
            
            /// После вызова SCardConnect() нужно обязательно узнать состоятние
            /// иначе в карт-ридере остается ATR предыдущей карты
            IntPtr handleDatabase = IntPtr.Zero;
            UInt32 state = 0;
            UInt32 prot = 0;
            UInt32 length = 0;
            byte[] pbAtr = new byte[32];
            // pbAtrLen goes in as the 32-byte buffer size and comes back as the real ATR length,
            // which bounds the hex loop below.
            UInt32 pbAtrLen = 32;
            TESTRESULT(Native.SCardStatus(_card, handleDatabase, ref state, ref prot, ref length, pbAtr, ref pbAtrLen));
            StringBuilder sbAtr = new StringBuilder(pbAtr.Length * 2);
            // Each byte becomes two uppercase hex digits, so the bytes 0x3B 0x8F give "3B8F".
            for (int i = 0; i < (int)pbAtrLen; i++) sbAtr.AppendFormat("{0:X2}", pbAtr[i]);
            _atr = sbAtr.ToString();
            Debug.WriteLine(String.Format("Connected. Card ATR is {0}", _atr), _readerName);
            return _atr;
        }
        /// <summary>
        /// Connect to the card using direct access
        /// </summary>
        public string Connect(SCARDSHAREMODE shareMode, SCARDPROTOCOL protocol)
        {
            // Passes 0 as connectType.
            return Connect(shareMode, protocol, 0);
        }
        /// <summary>
        /// Close connection
        /// </summary>
        public void Disconnect(SCARDDISPOSITION disposition)
        {
            // Calling this before any Connect, or again after a Disconnect, does nothing.
            if (_card == null || _card.IsClosed) return;
            Debug.WriteLine(String.Format("Disconnecting with {0}...", disposition), _readerName);
            // Releasing the handle disconnects the card with this disposition.
            _card.Disposition = disposition;
            _card.Dispose();
            _atr = string.Empty;
            Debug.WriteLine("Disconnected", _readerName);
        }
        /// <summary>
        /// Отправка команды в ридер
        /// </summary>
        public void Control(UInt32 ControlCode, byte[] input,
            out byte[] output,
            ref int out_length)
        {
            // output stays null when the reader returns no bytes, while out_length still reports
            // the count.
            output = null;
            // Reader replies go into a fixed 1024-byte buffer and are then copied out trimmed to
            // the returned length.
            byte[] byOutBuff = new byte[1024];
            int returned = 0;
            // A null input is sent as zero bytes.
            int input_length = input == null ? 0 : input.Length;
            // Uses the raw card handle, so Connect must have been called first.
            TESTRESULT(Native.SCardControl(_card.Handle, ControlCode,
                input, input_length,
                byOutBuff, (uint)byOutBuff.Length, ref returned));
            out_length = returned;
            if (returned > 0)
            {
                output = new byte[returned];
                Buffer.BlockCopy(byOutBuff, 0, output, 0, returned);
            } 
        }
        /// <summary>
        /// Sets PCSC card state
        /// </summary>
        public void Reconnect(SCARDDISPOSITION disposition)
        {
            // Disconnect applies the disposition before a new connection is opened with the saved
            // share mode and the previously negotiated protocol; the fresh ATR ends up in Atr.
            Disconnect(disposition);
            Connect(_shareMode, _activeProtocol);
        }
        /// <summary>
        /// Transmit extended command
        /// </summary>
        public IAPDUAnswer TransmitExtended(IAPDUCommandExtended command)
        {
            if (command == null) throw new ArgumentNullException("command");
            // A command with no data and an Le under 255 fits a short APDU and is handed to
            // Transmit with Lc set to 0; for example LcEx 0 and Le 16 sends the four header bytes
            // plus one Le byte.
            if (command.LcEx < 255 && command.LcEx == 0 && command.Le < 255)
            {
                command.Lc = (byte)command.LcEx;
                return Transmit(command);
            }
            if (command.LcEx > 0)
            {
                if (command.Data == null) throw new System.ArgumentException("Lc > 0, but Data == null");
            }
            Debug.WriteLine(String.Format("--> {0}", command));
            // Data and Le are capped at 1400 bytes, matching the response buffer below.
            if (command.Data != null && command.Data.Length > 1400) throw new System.ArgumentException("command.Data");
            if (command.Le > 1400) throw new System.ArgumentException("command.Le");

            uint Lc = (uint)(command.Data == null ? 0 : command.Data.Length);
            // The number of data bytes copied is the smaller of LcEx and the data length.
            Lc = command.LcEx < Lc ? (uint)command.LcEx : Lc;
            // Nine bytes cover the four header bytes, one zero byte, two Lc bytes and two Le
            // bytes; n ends up as the count actually used.
            byte[] request = new byte[9 + Lc];

            uint n = 0;
            request[0] = command.CLA;
            request[1] = command.INS;
            request[2] = command.P1;
            request[3] = command.P2;
            // Byte 4 is skipped and stays zero from array initialization, giving the leading zero
            // byte that marks extended length fields in ISO 7816-4.
            n = 5;
            if (command.LcEx > 0)
            {
                // Lc is written big-endian, so an LcEx of 300 becomes 0x01 0x2C.
                request[n] = (byte)((command.LcEx & 0xFF00) >> 8); n++;
                request[n] = (byte)(command.LcEx & 0x00FF); n++;
                Array.Copy(command.Data, 0, request, n, Lc);
                n += Lc;
            }
            /// Le = 0 для команд с ответом > 255 байт
            if (command.Le > -1)
            {
                // Le is written big-endian, so 512 becomes 0x02 0x00; without data these two bytes
                // follow the zero byte directly, giving 00 02 00.
                request[n] = (byte)((command.Le & 0xFF00) >> 8); n++;
                request[n] = (byte)(command.Le & 0x00FF); n++;
            }

            // The send header is built for the negotiated protocol; the receive header keeps its
            // defaults.
            Native.SCARD_IO_REQUEST pioSendRequest = new Native.SCARD_IO_REQUEST(_activeProtocol);
            Native.SCARD_IO_REQUEST pioRecvRequest = new Native.SCARD_IO_REQUEST();

            // Room for the largest answer, an Le of 1400, and the two trailing status bytes.
            byte[] responce = new byte[1400 + 2];
            UInt32 responceLength = (uint)responce.Length;
            // On entry responceLength is the buffer size; on return it is the number of bytes the
            // card sent.
            TESTRESULT(Native.SCardTransmit(_card,
                pioSendRequest,
                request, n, /// Request
                pioRecvRequest,
                responce, ref responceLength /// Answer
                ));

            byte[] answer;
            // The last two bytes are the status word and anything before them is response data, so
            // a 6-byte reply gives 4 data bytes, with SW1 and SW2 taken from positions 4 and 5.
            if (responceLength > 2)
            {
                answer = new byte[responceLength - 2];
                Array.Copy(responce, 0, answer, 0, answer.Length);
            }
            else
            {
                answer = new byte[] { };
            }
            ApduAnswer ret = new ApduAnswer(responce[responceLength - 2], responce[responceLength - 1], answer, command);
            Debug.WriteLine(String.Format("<-- {0}", ret));
            return ret;
        }
        /// <summary>
        /// Transmit 
        /// </summary>
        public IAPDUAnswer Transmit(IAPDUCommand command)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (command.Lc > 0)
            {
                if (command.Data == null) throw new System.ArgumentException("Lc > 0, but Data == null");
            }
            Debug.WriteLine(String.Format("--> {0}", command));
            // Short APDUs carry at most 255 data bytes and an Le of up to 255; an Le of -1 leaves
            // the field out.
            if (command.Data != null && command.Data.Length > 255) throw new System.ArgumentException("command.Data");
            if (command.Le > 255) throw new System.ArgumentException("command.Le");

            uint Lc = (uint)(command.Data == null ? 0 : command.Data.Length);
            Lc = command.Lc < Lc ? command.Lc : Lc;
            // Six bytes cover the header, one Lc byte and one Le byte; for Lc 2 with Le 0, n ends
            // at 8.
            byte[] request = new byte[6 + Lc];

            uint n = 0;
            request[0] = command.CLA;
            request[1] = command.INS;
            request[2] = command.P1;
            request[3] = command.P2;
            n = 4;
            if (command.Lc > 0)
            {
                // Lc is written as given, while only the smaller of Lc and the data length is
                // copied.
                request[n] = command.Lc; n++;
                Array.Copy(command.Data, 0, request, n, Lc);
                n += Lc;
            }

            if (command.Le > -1)
            {
                // An Le of 0 is sent as a single zero byte.
                request[n] = (byte)command.Le; n++;
            }

            Native.SCARD_IO_REQUEST pioSendRequest = new Native.SCARD_IO_REQUEST(_activeProtocol);
            Native.SCARD_IO_REQUEST pioRecvRequest = new Native.SCARD_IO_REQUEST();
            pioRecvRequest.cbPciLength = 512;

            // Answers land in a 512-byte buffer, and the status word is split off the same way as
            // in TransmitExtended.
            byte[] responce = new byte[512];
            UInt32 responceLength = (uint)responce.Length;
            TESTRESULT(Native.SCardTransmit(_card,
                pioSendRequest, request, n,
                pioRecvRequest,
                responce, ref responceLength));

            byte[] answer;
            if (responceLength > 2)
            {
                answer = new byte[responceLength - 2];
                Array.Copy(responce, 0, answer, 0, answer.Length);
            }
            else
            {
                answer = new byte[] { };
            }
            ApduAnswer ret = new ApduAnswer(responce[responceLength - 2], responce[responceLength - 1], answer, command);
            Debug.WriteLine(String.Format("<-- {0}", ret));
            return ret;
        }
        public IAPDUAnswer RunCommand(byte CLA, byte INS, byte P1, byte P2, byte Lc, short Le, byte[] Data)
        {
            // Builds a short command and sends it through Transmit.
            return Transmit(new ApduCommand(CLA, INS, P1, P2, Lc, Le, Data));
        }

        public IAPDUAnswer RunCommandExtended(byte CLA, byte INS, byte P1, byte P2, short Lc, short Le, byte[] Data)
        {
            // Sends through TransmitExtended, which itself passes the command on to Transmit when
            // there is no data and Le is under 255.
            return TransmitExtended(new ApduCommand(CLA, INS, P1, P2, Lc, Le, Data));
        }

        /// <summary>
        /// Begin transaction requesting
        /// </summary>
        public void BeginTransaction()
        {
            Debug.WriteLine("Begin transaction requesting...", _readerName);
            // Needs a connected card; on failure TESTRESULT throws and the second Debug line is
            // not written.
            TESTRESULT(Native.SCardBeginTransaction(_card));
            Debug.WriteLine("Transaction beginned", _readerName);
        }

        /// <summary>
        /// End transaction requesting
        /// </summary>
        public void EndTransaction(SCARDDISPOSITION disposition)
        {
            Debug.WriteLine("End transaction requesting...", _readerName);
            // The disposition decides what happens to the card as the transaction ends.
            TESTRESULT(Native.SCardEndTransaction(_card, (UInt32)disposition));
            Debug.WriteLine("Transaction ended", _readerName);
        }


        /// <summary>
        /// Get current card state
        /// Узнаем состояние ридера
        /// </summary>
        /// <param name="waitUntilChange">Если true, то вызов функции блокирует
        /// выполнение кода до тех пор, пока не измениться состояние ридера</param>
        public uint GetState(bool waitUntilChange)
        {
            // A current state of 0 makes SCardGetStatusChange report the present state at once
            // instead of waiting for a change.
            if (!waitUntilChange) _state.dwCurrentState = 0;
            // The timeout is 0 when polling and (uint)-1, that is 0xFFFFFFFF, the PC/SC infinite
            // wait, when blocking; only the context is used, so no card connection is needed.
            TESTRESULT(Native.SCardGetStatusChange(_context, (uint)(waitUntilChange ? -1 : 0), _state, 1));
            // Storing the reported state as the current one makes the next blocking call wait for
            // a change from this state.
            _state.dwCurrentState = _state.dwEventState;
            return _state.dwEventState;
        }

        /// <summary>
        /// Name of reader
        /// </summary>
        public string ReaderName { get { return _readerName; } }
        /// <summary>
        /// Card атr id
        /// </summary>
        public string Atr { get { return _atr; } }
        #endregion

        #region ISCard2 Members

        /// <summary>
        /// Handle to card
        /// </summary>
        public PCSCCardSafeHandle Card { get { return _card; } }
        IntPtr ISCard2.ContextHandle { get { return _context.Handle; } }
        /// <summary>
        /// Reads the card handle, so it needs a prior Connect.
        /// </summary>
        IntPtr ISCard2.CardHandle { get { return _card.Handle; } }
        SCARDPROTOCOL ISCard2.ActiveProtocol { get { return _activeProtocol; } }
        #endregion

        private void TESTRESULT(int result)
        {
            // Any nonzero PC/SC result throws. Win32Exception supplies the system text for the
            // code, a result of 16 is shown as "0x00000010: " followed by that text, and the
            // Win32Exception is kept as the inner exception.
            if (result != 0)
            {
                Win32Exception w32ex = new Win32Exception(result);
                throw new PCSCCardException(String.Format("0x{0:X8}: {1}", result, w32ex.Message), w32ex);
            }
        }
    }
}
