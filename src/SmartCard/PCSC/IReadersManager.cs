using System.Collections;
namespace SmartCard.PCSC
{
    /// <summary>
    /// Numbering follows the PC/SC context scopes user, terminal and system.
    /// </summary>
    public enum READERSCONTEXTSCOPE
    {
        SCOPE_USER = 0,
        SCOPE_TERMINAL = 1,
        SCOPE_SYSTEM = 2,
    }

    /// <summary>
    /// Enumerating the manager walks the attached readers, which are also reachable by name through
    /// the indexer.
    /// </summary>
    public interface IReadersManager : IEnumerable
    {
        /// <summary>
        /// Establish a middle-ware context to the PCSC interface driver
        /// </summary>
        void EstablishContext(READERSCONTEXTSCOPE scope);

        /// <summary>
        /// Releases any resources allocated through EstablishContext().
        /// </summary>
        void ReleaseContext();

        /// <summary>
        /// Returns the amount of attached readers
        /// </summary>
        int ReadersCount
        {
            get;
        }

        /// <summary>
        /// Returns the reader's object by its name
        /// </summary>
        ISCard this[string readerName]
        {
            get;
        }
    }
}
