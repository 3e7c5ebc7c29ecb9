using System;
using System.Security.Cryptography.X509Certificates;
using QuanoVex;
using SmartCard.PCSC;

namespace privedex
{
    /// <summary>
    /// A tachograph card in a reader and what GetIsCardValid read from it.
    /// </summary>
    public class NKMCard
    {
        public ISCard2 Card { get; set; }

        /// <summary>
        /// First byte of EF 0501: 1 driver, 2 workshop, 3 control, 4 company card.
        /// </summary>
        public byte CardType { get; set; }

        /// <summary>
        /// The first 65 bytes of EF 0520 (card identification).
        /// </summary>
        public CByte EF_Identification { get; set; }
        public CByte SerialNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public CByte DriverActivityData { get; set; }

        /// <summary>
        /// The card certificate of EF C200.
        /// </summary>
        public X509Certificate2 Certificate { get; set; }

        /// <summary>
        /// The CA certificate of EF C208.
        /// </summary>
        public X509Certificate2 CACertificate { get; set; }

        public void Disconnect()
        {
            if (Card != null)
                Card.Disconnect(SCARDDISPOSITION.UNPOWER_CARD);
        }
    }
}
