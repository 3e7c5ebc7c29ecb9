using QuanoVex;

namespace privedex
{
    /// <summary>
    /// One module command: framed as the device's frames are (02, length, command, data, check
    /// byte), sent through NKM_COMMAND, and its answer split into ResponceCode and ResponceData.
    /// </summary>
    public class NKMCommand
    {
        private readonly NKMDeviceSTMF103 _device;

        public NKMCommand(NKMDeviceSTMF103 device, NKMCommandType type, CByte data)
        {
            _device = device;
            Type = type;
            Data = data ?? new CByte();
            ResponceData = new CByte();
        }

        public NKMCommandType Type { get; private set; }
        public byte CommandId { get { return (byte)Type; } }
        public CByte Data { get; private set; }
        public byte ResponceCode { get; set; }
        public CByte ResponceData { get; private set; }

        public void Execute(int maxTimeout)
        {
            CByte answer = _device.Execute(NKMDeviceCommand.BuildFrame(CommandId, Data), maxTimeout);
            byte status;
            CByte data;
            NKMDeviceCommand.ParseFrame(answer, CommandId, out status, out data);
            ResponceCode = status;
            ResponceData = data;
        }
    }
}
