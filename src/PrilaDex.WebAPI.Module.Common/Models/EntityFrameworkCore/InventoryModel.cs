/*
 * Maps warehouse rows from the view hm.InventoryView for Entity Framework Core, and derives a flag
 * that says whether the warehouse acts as report receiver from bit 0x0020 of Flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Lorvomex.WebApi.Infrastructure.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace PrilaDex.WebAPI.Module.Common.Models.EntityFrameworkCore
{
    /// <summary>
    /// Magazyn (widok hm.InventoryView) z danymi adresowymi używanymi na wydrukach
    /// </summary>
    public class InventoryModel : IWebApiDbContextModelCreating
    {
        /// <summary>
        /// Bit mask tested against Flag; both are short, so the bitwise test needs no conversion of
        /// the constant.
        /// </summary>
        private const short UseInInventoryDocumentReportsAsReceiverDataFlag = 0x0020; //32, 00100000

        public int Id { get; set; }
        /// <summary>
        /// Raw bit field read from the view. The receiver property tests only bit 0x0020, so Flag
        /// 33 (0x21) gives true and Flag 16 (0x10) gives false, and other bits don't affect it.
        /// </summary>
        public short Flag { get; set; }
        public string Name { get; set; }
        public string InventoryCity { get; set; }
        public string InventoryStreet { get; set; }
        public string InventoryHouseNumber { get; set; }
        public string InventoryApartmentNumber { get; set; }
        public string InventoryPostalCode { get; set; }
        public string Province { get; set; }
        public string Telephone1 { get; set; }
        public string Telephone2 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WWW { get; set; }

        /// <summary>
        /// Dane magazynu drukowane na dokumentach magazynowych zamiast danych firmy
        /// </summary>
        [NotMapped]
        public bool UseInInventoryDocumentReportsAsReceiver => (Flag & UseInInventoryDocumentReportsAsReceiverDataFlag) == UseInInventoryDocumentReportsAsReceiverDataFlag;

        public void OnModelCreating(ModelBuilder modelBuilder)
        {
            // ToView keeps the view out of migrations and HasKey sets Id as the key; the computed
            // receiver property is marked NotMapped, so EF never looks for it in the view.
            modelBuilder.Entity<InventoryModel>().ToView("InventoryView", "hm").HasKey(x => x.Id);
        }
    }
}
