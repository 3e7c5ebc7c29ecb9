using System.Linq;
using System.Text;
using QuanoVex;

namespace privedex
{
    public static class ATRHelper
    {
        /// <summary>
        /// Reads the card's data from the ATR's historical bytes, which follow TS, T0 and the
        /// interface bytes that T0 and each TDi announce. Expected layout of the historical bytes,
        /// in ASCII: country (2 letters), issuer (2 characters), year (2 digits), then the serial
        /// number (4 bytes or more, given as hex). Returns false when they are not there.
        /// </summary>
        public static bool ParseATR(CByte atr, ref string country, ref string issuer, ref string year, ref string serial)
        {
            if (atr == null || atr.Length < 2)
                return false;
            int count = atr[1] & 0x0F;
            int indicator = atr[1] >> 4;
            int index = 2;
            while (true)
            {
                // TAi, TBi and TCi are present when bits 0-2 of the indicator are set; bit 3 means a
                // TDi byte, which holds the next indicator.
                index += (indicator & 1) + (indicator >> 1 & 1) + (indicator >> 2 & 1);
                if ((indicator & 8) == 0 || index >= atr.Length)
                    break;
                indicator = atr[index] >> 4;
                index++;
            }
            if (count < 10 || index + count > atr.Length)
                return false;
            CByte historical = atr[index, count];
            string text = historical.ToString(Encoding.ASCII, 0, 6);
            if (!text.Take(4).All(char.IsLetterOrDigit) || !text.Skip(4).All(char.IsDigit))
                return false;
            country = text.Substring(0, 2);
            issuer = text.Substring(2, 2);
            year = text.Substring(4, 2);
            serial = historical[6, count - 6].ToHexString();
            return true;
        }
    }
}
