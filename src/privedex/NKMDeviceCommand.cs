using System;
using System.Diagnostics;
using System.Threading;
using QuanoVex;

namespace privedex
{
    /// <summary>
    /// One command of the interface device. A frame is 02, length low, length high, command, data,
    /// check byte; the length counts the command byte and the data, and the check byte is the XOR
    /// of every byte after the 02. The answer is 02, length (status byte and data), status, data,
    /// check byte.
    /// </summary>
    public class NKMDeviceCommand
    {
        private readonly NKMDeviceSTMF103 _device;

        public NKMDeviceCommand(NKMDeviceSTMF103 device, NKMDeviceCommandType cmd, CByte data)
        {
            _device = device;
            Command = cmd;
            Data = data ?? new CByte();
            ResponceData = new CByte();
        }

        public NKMDeviceCommandType Command { get; private set; }
        public CByte Data { get; private set; }
        public byte ResponceCode { get; private set; }
        public CByte ResponceData { get; private set; }

        /// <summary>
        /// Writes the frame and waits up to max_timeout ms for the whole answer. The port is polled,
        /// since Mono never raises DataReceived.
        /// </summary>
        public void Execute(int max_timeout)
        {
            var port = _device.SerialPort;
            if (port == null || !port.IsOpen)
                throw new STMF103Exception("308-STMF103-Устройсво не иниализировано");
            port.DiscardInBuffer();
            byte[] frame = BuildFrame((byte)Command, Data);
            port.Write(frame, 0, frame.Length);

            CByte answer = new CByte();
            var watch = Stopwatch.StartNew();
            int expected = 3;
            while (answer.Length < expected)
            {
                if (watch.ElapsedMilliseconds > max_timeout)
                    throw new TimeoutException(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Время ожидания ответа истекло", (byte)Command));
                int count = port.BytesToRead;
                if (count == 0)
                {
                    Thread.Sleep(1);
                    continue;
                }
                byte[] buffer = new byte[count];
                count = port.Read(buffer, 0, count);
                answer.AddRange(buffer.GetRange(0, count));
                if (answer[0] != 0x02)
                    throw new STMF103Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Неверный начальный байт ответа: 0x{1:X2}", (byte)Command, answer[0]));
                if (answer.Length >= 3)
                    expected = 4 + (answer[1] | answer[2] << 8);
            }
            byte status;
            CByte data;
            ParseFrame(answer[0, expected], (byte)Command, out status, out data);
            ResponceCode = status;
            ResponceData = data;
        }

        internal static byte[] BuildFrame(byte command, CByte data)
        {
            int length = 1 + data.Length;
            CByte frame = new CByte(new byte[] { 0x02, (byte)length, (byte)(length >> 8), command }) + data;
            return frame + new byte[] { CheckByte(frame, frame.Length) };
        }

        /// <summary>
        /// Splits an answer frame into its status byte and data; a wrong start or check byte, or a
        /// length that does not fit the frame, is an error.
        /// </summary>
        internal static void ParseFrame(CByte frame, byte command, out byte status, out CByte data)
        {
            if (frame.Length < 5 || frame[0] != 0x02)
                throw new STMF103Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Ошибка чтения данных. Получено поврежденное сообщение.", command));
            int length = frame[1] | frame[2] << 8;
            if (length < 1 || frame.Length != length + 4)
                throw new STMF103Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Ошибка чтения данных. Неверная длина сообщения.", command));
            if (CheckByte(frame, frame.Length - 1) != frame[frame.Length - 1])
                throw new STMF103Exception(StringExtensions.FormatArgs("C[{0:X2}]-308-STMF103-Ошибка контрольной суммы ответа.", command));
            status = frame[3];
            data = frame.GetRange(4, length - 1);
        }

        private static byte CheckByte(CByte frame, int end)
        {
            byte check = 0;
            for (int i = 1; i < end; i++)
                check ^= frame[i];
            return check;
        }
    }
}
