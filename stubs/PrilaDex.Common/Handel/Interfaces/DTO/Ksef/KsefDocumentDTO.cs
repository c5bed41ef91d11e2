// Stand-in for PrilaDex.Handel (maker's ERP library, not served): KSeF data of a trade document.
using System;

namespace PrilaDex.Handel.Interfaces.DTO.Ksef
{
    public class KsefDocumentDTO
    {
        public bool IsSaleDocument { get; set; }
        public bool IsKsefDocument { get; set; }
        public int? KsefStatus { get; set; }
        public string KsefNumber { get; set; }
        public DateTime? KsefIssueDate { get; set; }
        public bool IsGuidEarchFilled { get; set; }
        public DateTime? IssueDate { get; set; }
        public string SellerNip { get; set; }
        public string ContextNip { get; set; }
        public string Hash { get; set; }

        public bool HasKsefData => IsKsefDocument && !string.IsNullOrEmpty(Hash) && !string.IsNullOrEmpty(SellerNip) && !string.IsNullOrEmpty(ContextNip);
    }
}
