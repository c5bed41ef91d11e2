/*
 * Loads a single report model by its integer id.
 */
using Lorvomex.WebAPI.Module.RepX.Models;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    public interface IReportRepository
    {
        ReportModel Retrieve(int id);
    }
}
