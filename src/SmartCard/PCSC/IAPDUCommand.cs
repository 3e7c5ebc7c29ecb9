/*
 * Describes an APDU command as header bytes CLA, INS, P1 and P2, a byte Lc, a short Le and a data
 * array; the extended interface adds a short LcEx.
 */
namespace SmartCard.PCSC
{
    public interface IAPDUCommand
    {
        // Required properties
        byte CLA
        {
            get;
            set;
        }

        byte INS
        {
            get;
            set;
        }

        byte P1
        {
            get;
            set;
        }

        byte P2
        {
            get;
            set;
        }

        byte Lc
        {
            get;
            set;
        }

        short Le
        {
            get;
            set;
        }

        byte[] Data
        {
            get;
            set;
        }

    }

    /// <summary>
    /// Inherits the byte Lc and adds the short LcEx beside it.
    /// </summary>
    public interface IAPDUCommandExtended : IAPDUCommand
    {
        // Required properties

        short LcEx
        {
            get;
            set;
        }
    }
}
