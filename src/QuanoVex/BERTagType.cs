namespace QuanoVex
{
    /// <summary>
    /// Class of a BER tag, bits 6-7 of its first byte.
    /// </summary>
    public enum BERTagType
    {
        Universal = 0,
        Application = 1,
        ContextSpecific = 2,
        Private = 3,
    }
}
