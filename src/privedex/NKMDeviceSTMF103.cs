/*
 * Drives an adapter board on a serial port at 9600 baud, 8N1. GetDeviceList probes every port for
 * such boards; an instance opens its port, selects the interface type and bitrate, and powers the
 * attached module up or down. Board-level exchanges go through ExecuteDeviceCommand, which wraps
 * an NKMDeviceCommand and turns the board's error code into an exception. Module-level exchanges
 * go through ExecuteCommand, which retries once on a few response codes. The port, the power flag
 * and all exchanges are serialized on _lock, so the expected order is Open, then PowerUp, then
 * commands, then PowerDown and Close or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoVex;
using QuanoVex.Performance;
using System.IO.Ports;

namespace privedex
{
    public class NKMDeviceSTMF103 : IDisposable
    {
        /// <summary>
        /// Null whenever the device is closed; IsOpen, ExecuteDeviceCommand and the SerialPort
        /// property all depend on that.
        /// </summary>
        private SerialPort _port = null;
        private string _port_name;

        /// <summary>
        /// Read only by Open and PowerUp to choose which interface code they send; setting Mode on
        /// an open device sends nothing.
        /// </summary>
        private NKMDeviceOpenMode _mode;

        private String _sn;

        private NKMCommunicationType _interfaceType;

        private int _bitrate;

        /// <summary>
        /// Tracks whether the module was powered up. PowerDown sends its power-off command only
        /// while this is true, so the order of setting and clearing it in PowerUp decides whether
        /// power-off really reaches the board.
        /// </summary>
        private bool _is_powered_up = false;

        private bool _disposed = false;

        /// <summary>
        /// One monitor serializes all exchanges and port changes. C# lock is reentrant for the same
        /// thread, which lets Close and IsReady call methods that take it again.
        /// </summary>
        private Object _lock = new object();

        /// <summary>
        /// Overwritten by both constructors, so this initial value is never kept.
        /// </summary>
        private UInt32 _uniq_id = 0xFFFFFFFF;

        public delegate bool CompareArrays(CByte b1, CByte b2);
        /// <summary>
        /// Two configuration blocks count as the same when their [0, 8] slices and their last bytes
        /// are equal; GetIsGEOSLoaded uses this to compare a device reply with a reference block.
        /// </summary>
        private CompareArrays _same_configuration = (g1, g2) => { return g1[0, 8] == g2[0, 8] && g1[g1.Length - 1] == g2[g2.Length - 1]; };
        
        
        /// <summary>
        /// An empty or null serial number becomes sixteen zero characters, so the CByte conversion
        /// below always gets a value.
        /// </summary>
        public NKMDeviceSTMF103(String serial_number, String port_name)
        {
            _sn = serial_number;
            _port_name = port_name;

            if (String.IsNullOrEmpty(_sn))
            {
                _sn = "0000000000000000";
            }

            CByte buf = _sn;

            // Serial bytes that convert to fewer than six give an id of 0. Otherwise bytes 0–3,
            // read as a UInt32, are ORed with bytes 4–5, read as a UInt16, so the UInt16 overlaps
            // only the low half.
            _uniq_id = buf.Count < 6 ? 0 : BinaryOperations.FromArray<UInt32>(buf, 0, 4) | BinaryOperations.FromArray<UInt16>(buf, 4, 2);
        }

        /// <summary>
        /// Used when no serial number is known: _sn starts empty, so it always ends up as the
        /// sixteen-zero default and gets the same id as that default.
        /// </summary>
        public NKMDeviceSTMF103(String port_name, int Speed = 9600)
        {
            _sn = "";
            _port_name = port_name;

            if (String.IsNullOrEmpty(_sn))
            {
                _sn = "0000000000000000";
            }

            CByte buf = _sn;

            _uniq_id = buf.Count < 6 ? 0 : BinaryOperations.FromArray<UInt32>(buf, 0, 4) | BinaryOperations.FromArray<UInt16>(buf, 4, 2);
        }

        #region Static members
        /// <summary>
        /// Builds a list of boards, one per serial port that answers the probe. Each port is
        /// opened, tested and closed again, so the returned instances are all closed and need Open.
        /// A port that cannot be opened, times out or answers badly is skipped silently by the
        /// empty catch blocks.
        /// </summary>
        public static List<NKMDeviceSTMF103> GetDeviceList()
        {
            List<NKMDeviceSTMF103> ret_val = new List<NKMDeviceSTMF103>();

            try
            {
                String[] port_names = SerialPort.GetPortNames();

                port_names.ToList().ForEach((port) =>
                    {
                        try
                        {
                            using (SerialPort serial = new SerialPort(port, 9600, Parity.None, 8, StopBits.One))
                            {
                                try
                                {
                                    PerformanceCounter pc = new PerformanceCounter();

                                    CByte data = "020100CDCC";

                                    serial.Open();

                                    serial.Write(data, 0, data.Length);

                                    pc.Start();

                                    // Gives the board a short window to answer. Only bytes already
                                    // buffered when it ends are read, so a slower board is not
                                    // found.
                                    pc.Sleep(30);

                                    if (serial.BytesToRead > 0)
                                    {
                                        Byte[] resp = new Byte[serial.BytesToRead];

                                        serial.Read(resp, 0, resp.Length);

                                        // A reply counts as a board only if it starts with 0x02
                                        // and has 0x00 at index 3. A reply shorter than four bytes
                                        // throws here, and the catch below skips that port.
                                        if (resp[0] == 0x02 && resp[3] == 0x00)
                                        {
                                            // Length field is little-endian in bytes 1 and 2 and
                                            // includes one extra byte. Example: resp[1]=0x09,
                                            // resp[2]=0x00 gives 9 − 1 = 8, so bytes 4 to 11
                                            // become the serial number, stored as a hex string.
                                            Int32 len = resp.Length > 3 ? (resp[2] << 8 | resp[1]) - 1 : 0;

                                            CByte receive_data = resp.GetRange(4, len);

                                            ret_val.Add(new NKMDeviceSTMF103(receive_data.ToHexString(), port));
                                        }
                                    }
                                }
                                finally
                                {
                                    // Closing is attempted even after a failed probe, so the port
                                    // is free for the next scan or for Open.
                                    try { serial.Close(); }
                                    catch { }
                                }
                            }
                        }
                        catch { }
                    });
            }
            catch
            {
            }

            return ret_val;
        }
        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeated Dispose calls do nothing. Disposal is just Close,
        /// which powers down and releases the port.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            _disposed = true;

            Close();
        }
        #endregion

        /// <summary>
        /// Opens the port and configures the board, making up to five attempts; only the fifth
        /// consecutive failure is rethrown. A module that is already powered up is first powered
        /// down and the port closed, so Open always starts unpowered.
        /// </summary>
        public virtual void Open(bool auto_power_up = false)
        {
            if (!IsAvailible)
            {
                throw new Exception("Невозможно инициализировать устройство для работы с НКМ модулем [device is busy].");                
            }

            if (_is_powered_up)
            {
                PowerDown();
                Close();
                _is_powered_up = false;
            }

            int ecnt = 5;

            while (ecnt >= 0)
            {
                try
                {
                    // A missing port is created and an open one is recreated; a closed existing
                    // port is reused, because the catch below only closes it.
                    if (_port == null) _port = new SerialPort(_port_name, 9600, Parity.None, 8, StopBits.One);
                    else
                        if (_port != null && _port.IsOpen)
                        {
                            _port.Close();
                            _port.Dispose();
                            _port = new SerialPort(_port_name, 9600, Parity.None, 8, StopBits.One);
                        }

                    if (!_port.IsOpen) _port.Open();

                    this.Sleep(20);

                    // Modes other than Target and Bootloader send no interface command and go
                    // straight to the bitrate.
                    switch (_mode)
                    {
                        case NKMDeviceOpenMode.Target:
                            ExecuteDeviceCommand(NKMDeviceCommandType.NKM_INTERFACE_SET, StringExtensions.FormatArgs("{0:X2}", (Byte)_interfaceType), 25000);
                            break;
                        case NKMDeviceOpenMode.Bootloader:
                            ExecuteDeviceCommand(NKMDeviceCommandType.NKM_INTERFACE_SET, StringExtensions.FormatArgs("{0:X2}", (Byte)NKMCommunicationType.BOOTLOADER), 25000);
                            break;
                    }

                    // Bitrate goes out as three bytes, high first, in hex. Example: 400000 =
                    // 0x061A80 sends "061A80"; anything above 24 bits is cut off.
                    ExecuteDeviceCommand(NKMDeviceCommandType.NKM_BITRATE_SET, StringExtensions.FormatArgs("{0:X2}{1:X2}{2:X2}", (Byte)(_bitrate >> 16), (Byte)(_bitrate >> 8), (Byte)(_bitrate & 0xFF)), 25000);

                    break;
                }
                catch (Exception ex)
                {
                    _port.Close();

                    ecnt--;

                    if (ecnt == 0) throw ex;
                }
            }

            if (auto_power_up) PowerUp();
        }

        public virtual void PowerUp()
        {
            PowerUp(true, true);
        }
        /// <summary>
        /// Powers the module and, with CheckStatus, polls STATUS until bit 0x10 of response byte 1
        /// is set. ecnt = 1 allows one rerun of the whole sequence, whether the send failed or
        /// polling threw. A second failure makes the top of the loop throw.
        /// </summary>
        public virtual void PowerUp(Boolean CheckStatus = true, Boolean CheckIsReady = true)
        {
            if (_is_powered_up) return;

            // Set before any command, so the PowerDown calls on the failure paths below actually
            // send power-off instead of returning early.
            _is_powered_up = true;

            int ecnt = 1;

            while (true)
            {
                if( !IsAvailible || (CheckIsReady && !IsReady))
                {
                    _is_powered_up = false;
                    throw new Exception("301-Отказ комплектующих элементов РНПАК");
                }


                // Reached once the single retry is used up. The flag is already false here, so
                // this PowerDown returns without sending.
                if (ecnt <= 0)
                {
                    _is_powered_up = false;
                    PowerDown();
                    throw new Exception("301-Отказ комплектующих элементов РНПАК");
                }

                try
                {
                    // Same interface and bitrate setup as Open, repeated before power-up so a
                    // board reset by an earlier failure is configured again.
                    switch (_mode)
                    {
                        case NKMDeviceOpenMode.Target:
                            ExecuteDeviceCommand(NKMDeviceCommandType.NKM_INTERFACE_SET, StringExtensions.FormatArgs("{0:X2}", (Byte)_interfaceType), 25000);
                            break;
                        case NKMDeviceOpenMode.Bootloader:
                            ExecuteDeviceCommand(NKMDeviceCommandType.NKM_INTERFACE_SET, StringExtensions.FormatArgs("{0:X2}", (Byte)NKMCommunicationType.BOOTLOADER), 25000);
                            break;
                    }

                    ExecuteDeviceCommand(NKMDeviceCommandType.NKM_BITRATE_SET, StringExtensions.FormatArgs("{0:X2}{1:X2}{2:X2}", (Byte)(_bitrate >> 16), (Byte)(_bitrate >> 8), (Byte)(_bitrate & 0xFF)), 25000);
                
                    ExecuteDeviceCommand(NKMDeviceCommandType.NKM_POWERUP, 0x00, 25000);
                }
                catch
                {
                    // PowerDown clears the power flag. The next pass still sends power-up, because
                    // only PowerUp's own early return depends on that flag.
                    PowerDown();

                    this.Sleep(1000);

                    ecnt--;

                    continue;
                }

                if (!CheckStatus)
                {
                    _is_powered_up = true;
                }
                else
                {
                    Boolean retry = false;

                    Double delta = 0;
                    PerformanceCounter pc = new PerformanceCounter();
                    pc.Start();
                    // Polls every ~500 for up to 15000 of accumulated counter time. A nonzero
                    // response code or a short reply costs an extra pause; neither costs a retry.
                    while (delta < 15000 && ecnt > 0)
                    {
                        this.Sleep(500);

                        // Counted at the top, so the polls that go on with continue count too.
                        pc.Stop();
                        delta += pc.Duration;
                        pc.Start();

                        try
                        {
                            if( !IsAvailible || (CheckIsReady && !IsReady) )
                            {
                                // Zeroing ecnt means that, if the catch below does not rethrow,
                                // ecnt becomes −1 and the next loop pass throws at the top.
                                ecnt = 0;

                                PowerDown();

                                // Caught by the catch below, which checks again and rethrows only
                                // if the device is still missing.
                                throw new Exception("301-Отказ комплектующих элементов РНПАК");
                            }

                            if (CheckStatus)
                            {
                                NKMCommand cmd = ExecuteCommand(NKMCommandType.STATUS, 0x00, 25000, CheckIsReady);

                                if (cmd.ResponceCode != 0x00)
                                {
                                    this.Sleep(500);
                                    continue;
                                }

                                if (cmd.ResponceData.Count < 2)
                                {
                                    PowerDown();
                                    this.Sleep(500);
                                    continue;
                                }

                                // Bit 4 of the second status byte means ready. Example: 0x13 &
                                // 0x10 = 0x10 succeeds; 0x0F keeps polling.
                                if (cmd.ResponceData.Length > 0 && (cmd.ResponceData[1] & 0x10) > 0)
                                {
                                    _is_powered_up = true;
                                    return;
                                }
                            }
                            else
                            {
                                _is_powered_up = true;
                                return;
                            }
                        }
                        catch
                        {
                            PowerDown();

                            // Device gone: the error propagates as is. Otherwise one retry is used
                            // and the outer loop reruns the full power-up sequence.
                            if (!IsAvailible || (CheckIsReady && !IsReady)) throw;

                            ecnt--; retry = true; break;
                        }
                    }

                    if (retry) continue;

                    // Polling ran past 15000 without the ready bit, so the module is switched off
                    // and the call fails.
                    PowerDown();

                    throw new Exception("301-Отказ комплектующих элементов РНПАК");
                }

                break;
            }
        }

        /// <summary>
        /// Does nothing unless PowerUp set the flag. The flag is cleared before sending, so a
        /// repeated call sends nothing. Errors and a closed port are ignored, so Close can call
        /// this unconditionally.
        /// </summary>
        public void PowerDown()
        {
            if (!_is_powered_up) return;

            _is_powered_up = false;

            lock (_lock)
            {
                try { if (IsOpen) { ExecuteDeviceCommand(NKMDeviceCommandType.NKM_POWEROFF, 0x00, 25000); } }
                catch { }
            }
        }

        /// <summary>
        /// Runs one module command under the lock. On response codes 80, 225, 224 or 117 it pauses
        /// and runs the same command once more, with a fixed 25000 timeout, and returns that second
        /// result whatever its code.
        /// </summary>
        public NKMCommand ExecuteCommand(NKMCommandType type, CByte data, int max_timeout = 25000, Boolean checkIsReady = false)
        {
            lock (_lock)
            {
                NKMCommand cmd = new NKMCommand(this, type, data);

                cmd.Execute(max_timeout);

                if ((cmd.ResponceCode == 80 || cmd.ResponceCode == 225 || cmd.ResponceCode == 224) || cmd.ResponceCode == 117)
                {
                   this.Sleep(500);
                   cmd.Execute(25000);
                }

                return cmd;
            }
        }
        /// <summary>
        /// Each call first asks the board whether the module is present (through IsReady), then
        /// sends data. I2C and BOOTLOADER go through NKM_BOOTLOADER_WRITE; SPI and other types send
        /// nothing and raise no error.
        /// </summary>
        public void Write(CByte data)
        {
            if (!IsOpen) throw new Exception("Устройство не инициализировано.");
            if (!IsAvailible || !IsReady) throw new Exception("Устройство не обнаружено");

            switch (this.InterfaceType)
            {
                case NKMCommunicationType.I2C:
                case NKMCommunicationType.BOOTLOADER:
                    ExecuteDeviceCommand(NKMDeviceCommandType.NKM_BOOTLOADER_WRITE, data);
                    break;
                case NKMCommunicationType.SPI:

                    break;
            }
        }
        /// <summary>
        /// Asks the board for num_read bytes through NKM_BOOTLOADER_READ for I2C and BOOTLOADER,
        /// with num_read formatted as hex. SPI and other interface types return the CByte made from
        /// 0.
        /// </summary>
        public CByte Read(UInt16 num_read, Boolean pool = true, Boolean first = true, Boolean last = true)
        {
            if (!IsOpen) throw new Exception("Устройство не инициализировано.");
            if (!IsAvailible || !IsReady) throw new Exception("Устройство не обнаружено");

            switch (this.InterfaceType)
            {
                case NKMCommunicationType.I2C:
                case NKMCommunicationType.BOOTLOADER:
                    return ExecuteDeviceCommand(NKMDeviceCommandType.NKM_BOOTLOADER_READ, StringExtensions.FormatArgs("{0:X2}", num_read));
                case NKMCommunicationType.SPI:
                    return 0;
            }

            return 0;
        }

        /// <summary>
        /// Powers down before closing, so the module gets power-off while the port still works.
        /// Port errors are swallowed and _port is nulled, so the device can be reopened with Open.
        /// </summary>
        public void Close()
        {
            lock (_lock)
            {
                if (_port != null)
                {
                    PowerDown();
                    try { if (_port.IsOpen) _port.Close(); }
                    catch { }
                    try
                    {
                        _port.Dispose();
                    }
                    catch { }
                    _port = null;
                }

                _is_powered_up = false;
            }
        }
        /// <summary>
        /// Same check with the serial number discarded and a default of 20 retries.
        /// </summary>
        public bool GetIsGEOSLoaded(CByte native, CByte working, int max_try_count = 20)
        {
            CByte SN;

            return GetIsGEOSLoaded(native, working, out SN, max_try_count);
        }

        /// <summary>
        /// Reads the configuration block with GET_CONF and retries after a short pause while the
        /// code is nonzero or fewer than 16 bytes come back. max_try_count counts retries, so 2
        /// allows three requests. Returns true only if the block differs from native and matches
        /// working. SN stays 0 when reading fails.
        /// </summary>
        public bool GetIsGEOSLoaded(CByte native, CByte working, out CByte SN, int max_try_count = 2)
        {
            SN = 0;
            
            NKMCommand cmd;

            while (true)
            {
                cmd = ExecuteCommand(NKMCommandType.GET_CONF, "C1 00 00 00 00", 25000, false);

                if (cmd.ResponceCode != 0x000)
                {
                    if(max_try_count > 0)
                    {
                        max_try_count--;
                        this.Sleep(20);
                        continue;
                    }

                    return false;
                }

                if (cmd.ResponceData.Length >= 16)
                {
                    break;
                }
                else
                {
                    if (max_try_count > 0)
                    {
                        max_try_count--;
                        this.Sleep(20);
                        continue;
                    }

                    return false;
                }
            }

            // Taken from the [8, 4] part of the block before the comparisons, so SN is set even
            // when the result is false.
            SN = cmd.ResponceData[8, 4];

            if (_same_configuration(cmd.ResponceData, native)) return false;
            if (!_same_configuration(cmd.ResponceData, working)) return false;

            return true;
        }
        
        /// <summary>
        /// Sends a raw command through NKM_COMMAND. The reply must have at least five bytes, and
        /// its little-endian length in bytes 1 and 2 must be 1 to 1536. Example: responce[1]=0x10
        /// and responce[2]=0x02 give 0x0210 = 528, which is accepted.
        /// </summary>
        public CByte Execute(CByte command, Double timeout)
        {
            CByte responce = ExecuteDeviceCommand(NKMDeviceCommandType.NKM_COMMAND, command, (int)timeout);

            if (responce.Count < 5) throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Ошибка чтения данных. Получено поврежденное сообщение.", command[3]));

            Int32 len = responce.Count > 3 ? (responce[2] << 8 | responce[1]) : 0;

            if (len > 1536 || len == 0)
            {
                throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Ошибка чтения данных. Получено поврежденное сообщение.", command[3]));
            }

            return responce;
        }
        
        /// <summary>
        /// Central board exchange. It requires an open port and returns the response data only for
        /// NO_ERROR. Every other code becomes an exception that shows data[3] as a hex prefix, so
        /// callers get either valid data or an error, never a code to check.
        /// </summary>
        public CByte ExecuteDeviceCommand(NKMDeviceCommandType cmd, CByte data, int max_timeout = 25000)
        {
            if (IsOpen)
            {
                lock (_lock)
                {
                    NKMDeviceCommand nkmCommand = new NKMDeviceCommand(this, cmd, data);

                    nkmCommand.Execute(max_timeout);

                    // The numeric response code is mapped onto STMF103ErrorType. A value with no
                    // named case lands in default and is shown in hex.
                    switch ((STMF103ErrorType)nkmCommand.ResponceCode)
                    {
                        case STMF103ErrorType.NO_ERROR: return nkmCommand.ResponceData;
                        case STMF103ErrorType.I2C_DEVICE_NOT_RESPONDING:
                            throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Устройство не отвечает", data[3]));
                        case STMF103ErrorType.I2C_DEVICE_READ_ERROR: 
                            throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Ошибка чтения данных с устройства", data[3]));
                        case STMF103ErrorType.I2C_DEVICE_READ_TIMEOUT: 
                            throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Ошибка чтения данных с устройства. Время ожидания истекло", data[3]));
                        case STMF103ErrorType.I2C_DEVICE_WRITE_ERROR: 
                            throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Ошибка записи данных в устройство", data[3]));
                        case STMF103ErrorType.UNKNOWN_COMMAND: 
                            throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Неизвестная команда", data[3]));
                        case STMF103ErrorType.WRONG_INTERFACE_SELECTED: 
                            throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Выбран/Передан неверный тип коммуникационного интерфейса", data[3]));
                        default: throw new Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Неизвестная ошибка: 0x{1:X2}", data[3], nkmCommand.ResponceCode));
                    }
                }
            }

            throw new Exception("308-STMF103-Устройсво не иниализировано");
        }

        /// <summary>
        /// Same exchange and error mapping, but it returns the whole command object for callers
        /// that need more than the data, and the messages have no data[3] prefix.
        /// </summary>
        public NKMDeviceCommand ExecuteDeviceCommandEx(NKMDeviceCommandType cmd, CByte data, int max_timeout = 25000)
        {
            if (IsOpen)
            {
                lock (_lock)
                {
                    NKMDeviceCommand nkmCommand = new NKMDeviceCommand(this, cmd, data);

                    nkmCommand.Execute(max_timeout);

                    switch ((STMF103ErrorType)nkmCommand.ResponceCode)
                    {
                        case STMF103ErrorType.NO_ERROR: return nkmCommand;
                        case STMF103ErrorType.I2C_DEVICE_NOT_RESPONDING:
                            throw new Exception("308-STMF103-Устройство не отвечает");
                        case STMF103ErrorType.I2C_DEVICE_READ_ERROR:
                            throw new Exception("308-STMF103-Ошибка чтения данных с устройства");
                        case STMF103ErrorType.I2C_DEVICE_READ_TIMEOUT:
                            throw new Exception("308-STMF103-Ошибка чтения данных с устройства. Время ожидания истекло");
                        case STMF103ErrorType.I2C_DEVICE_WRITE_ERROR:
                            throw new Exception("308-STMF103-Ошибка записи данных в устройство");
                        case STMF103ErrorType.UNKNOWN_COMMAND:
                            throw new Exception("308-STMF103-Неизвестная команда");
                        case STMF103ErrorType.WRONG_INTERFACE_SELECTED:
                            throw new Exception("308-STMF103-Выбран/Передан неверный тип коммуникационного интерфейса");
                        default: throw new Exception(StringExtensions.FormatArgs("308-STMF103-Неизвестная ошибка: 0x{0:X}", nkmCommand.ResponceCode));
                    }
                }
            }

            throw new Exception("308-STMF103-Устройсво не иниализировано");
        }

        #region Properties
        public int Handle
        { 
            // Always −1, and the setter ignores its value.
            get { return -1;  }
            set
            {

            }
        }
        public Boolean IsOpen
        {
            get
            {
                lock (_lock)
                {
                    // Read under the lock, so it cannot see a port that Close is halfway through
                    // disposing.
                    return _port != null && _port.IsOpen;
                }
            }
        }

        /// <summary>
        /// The stored value is also used by every later Open and PowerUp. A failed live update is
        /// ignored, so the new value still stands without confirmation.
        /// </summary>
        public int Bitrate
        {
            get { return _bitrate; }
            set
            {
                _bitrate = value;

                if (IsOpen)
                {
                    try
                    {
                        ExecuteDeviceCommand(NKMDeviceCommandType.NKM_BITRATE_SET, StringExtensions.FormatArgs("{0:X2}{1:X2}{2:X2}", (Byte)(_bitrate >> 16), (Byte)(_bitrate >> 8), (Byte)(_bitrate & 0xFF)), 25000);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Asks the board whether the module is present, with a 1000 timeout. Only a first response
        /// byte of 1 counts; any exception, including a closed port, gives false. Each read is a
        /// full serial exchange.
        /// </summary>
        public Boolean IsReady
        {
            get
            {
                if (IsOpen)
                {
                    lock (_lock)
                    {
                        try { return this.ExecuteDeviceCommand(NKMDeviceCommandType.NKM_PRESENT, 0, 1000)[0] == 1; }
                        catch { return false; }
                    }
                }
                else
                    return false;
            }
        }

        public Boolean IsPoweredOn
        {
            get { return _is_powered_up; }
        }

        /// <summary>
        /// Always true, so the availability checks in Open, PowerUp, Write and Read depend only on
        /// the other conditions.
        /// </summary>
        public Boolean IsAvailible
        {
            get
            {
                return true;
            }
        }

        public NKMCommunicationType InterfaceType
        {
            get { return _interfaceType; }
            // The field changes before the command is sent, so if the board rejects it the
            // exception propagates but the stored type keeps the new value.
            set
            {
                _interfaceType = value;

                if (IsOpen)
                {
                    ExecuteDeviceCommand(NKMDeviceCommandType.NKM_INTERFACE_SET, StringExtensions.FormatArgs("{0:X2}", (Byte)value), 25000);
                }
            }
        }

        public NKMDeviceOpenMode Mode
        { get { return _mode; }
        set { _mode = value; }
        }

        public String SerialNumber
        { get { return _sn; } }

        public String PortName
        { get { return _port_name; } }

        /// <summary>
        /// The raw port, or null while closed; using it directly bypasses _lock.
        /// </summary>
        public SerialPort SerialPort { get { return _port; } } 
        
        #endregion
    }
}
