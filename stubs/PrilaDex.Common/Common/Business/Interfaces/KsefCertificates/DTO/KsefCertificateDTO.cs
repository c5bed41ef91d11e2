// Stand-in for PrilaDex.Common (maker's library, not served): a KSeF certificate.
using System;

namespace PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO
{
    public class KsefCertificateDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string SerialNumber { get; set; }
        public byte[] CrtData { get; set; }
        public byte[] KeyData { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
    }
}
