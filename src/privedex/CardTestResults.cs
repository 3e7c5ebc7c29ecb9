/*
 * Holds the outcome of checking a smart card: its serial number and type, the validity result and
 * dates, the root and card certificates with their serial numbers, the file structure, the raw
 * activity data and the report date.
 */
using System;
using QuanoVex;

namespace privedex
{
    public class CardTestResults
    {
        public CByte DriverActivityData { get; set; }
        public DateTime ReportDate { get; set; }
        public string SerialNumber { get; set; }
        public string CardTypeResult { get; set; }
        public string CardType { get; set; }
        public string Validity { get; set; }
        public DateTime ValidTo { get; set; }
        public DateTime ValidFrom { get; set; }
        public string RootCertificate { get; set; }
        public string CardCertificate { get; set; }
        public string RootCertificateSN { get; set; }
        public string CardCertificateSN { get; set; }
        public string FileStructure { get; set; }
    }
}
