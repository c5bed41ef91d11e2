/*
 * Summary row of a reservation. It holds numeric type and kind codes, optional contractor, product
 * and warehouse ids, dates, quantity and value, and an optional link to a document position.
 */
using System;

namespace PrilaDex.WebAPI.Interface.Reservations.ViewModels
{
    /// <summary>
    /// Element listy rezerwacji (HM.RZ)
    /// </summary>
    public class ReservationListElement
    {
        public int Id { get; set; }
        public short Type { get; set; }
        public short Kind { get; set; }
        public int? ContractorId { get; set; }
        public int? ProductId { get; set; }
        public int? WarehouseId { get; set; }
        public DateTime? ReservationDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public decimal Quantity { get; set; }
        public decimal Value { get; set; }
        /// <summary>
        /// The document and position type and id fields are all nullable, so a reservation may have
        /// no document link.
        /// </summary>
        public short? DocumentType { get; set; }
        public short? PositionType { get; set; }
        public int? DocumentId { get; set; }
        public int? PositionId { get; set; }
    }
}
