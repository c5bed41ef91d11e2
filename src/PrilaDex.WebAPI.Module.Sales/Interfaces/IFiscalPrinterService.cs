/*
 * Contract for reading fiscal printer status and fiscalizing a single document by id.
 */
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces
{
    public interface IFiscalPrinterService
    {
        Task<FiscalPrinterStatus> GetStatus();
        Task<FiscalizationResult> Fiscalize(int documentId);
    }
}
