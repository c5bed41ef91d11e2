using Microsoft.EntityFrameworkCore;

namespace Lorvomex.WebApi.Infrastructure.Interfaces
{
    /// <summary>
    /// Interfejs
    /// </summary>
    public interface IWebApiDbContextModelCreating
    {
        /// <summary>
        /// Wykonuje operacje związane z inicjalizacją, enkapsulacją i wstępnymi relacjami przy tworzeniu obiektu
        /// </summary>
        /// <param name="modelBuilder"></param>
        void OnModelCreating(ModelBuilder modelBuilder);
    }
}
