namespace SmartCard.PCSC
{
    /// <summary>
    /// A card's answer to one APDU: its data and the status bytes SW1, SW2.
    /// </summary>
    public interface IAPDUAnswer
    {
        byte SW1 { get; }

        byte SW2 { get; }

        byte[] Data { get; }

        IAPDUCommand Command { get; }
    }
}
