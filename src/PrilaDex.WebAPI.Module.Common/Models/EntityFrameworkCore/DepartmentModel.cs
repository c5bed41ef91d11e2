/*
 * Maps department rows from the view hm.DepartmentView for Entity Framework Core, keyed by Id,
 * with the address and contact data used on printouts.
 */
using Lorvomex.WebApi.Infrastructure.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace PrilaDex.WebAPI.Module.Common.Models.EntityFrameworkCore
{
    /// <summary>
    /// Dział firmy (widok hm.DepartmentView) z danymi adresowymi używanymi na wydrukach
    /// </summary>
    public class DepartmentModel : IWebApiDbContextModelCreating
    {
        /// <summary>
        /// By EF Core convention, each property maps to the view column of the same name, including
        /// the receiver flag, which is read as a plain column.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
        public string DepartmentCity { get; set; }
        public string Street { get; set; }
        public string HouseNo { get; set; }
        public string ApartmentNo { get; set; }
        public string PostalCode { get; set; }
        public string Province { get; set; }
        public string Telephone1 { get; set; }
        public string Telephone2 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WWW { get; set; }
        /// <summary>
        /// Dane działu drukowane na dokumentach zamiast danych firmy
        /// </summary>
        public bool UseInDocumentReportsAsReceiver { get; set; }

        public void OnModelCreating(ModelBuilder modelBuilder)
        {
            // ToView maps the entity to a view rather than a table, so migrations don't create it,
            // and HasKey makes Id the key, so rows can be tracked and found by id.
            modelBuilder.Entity<DepartmentModel>().ToView("DepartmentView", "hm").HasKey(x => x.Id);
        }
    }
}
