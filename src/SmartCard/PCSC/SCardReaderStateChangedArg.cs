namespace SmartCard.PCSC
{
    #region using

    using System;

    #endregion

    /// <summary>
    /// State of reader has been changed
    /// </summary>
    public class SCardReaderStateChangedArg : EventArgs
    {
        private SCARDREADERSTATE _state;

        /// <summary>
        /// Captures the reader state when the change happened; nothing in this class changes it
        /// afterwards.
        /// </summary>
        public SCardReaderStateChangedArg(SCARDREADERSTATE state)
        {
            _state = state;
        }

        /// <summary>
        /// Current card state
        /// </summary>
        public SCARDREADERSTATE State { get { return _state; } }
    }
}
