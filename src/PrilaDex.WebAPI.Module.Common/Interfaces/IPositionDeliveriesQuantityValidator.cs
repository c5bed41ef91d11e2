using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces
{
    /// <summary>
    /// Sprawdza zgodność ilości pozycji z sumą ilości wskazanych dostaw.
    /// </summary>
    public interface IPositionDeliveriesQuantityValidator
    {
        IEnumerable<InvalidDeliveriesPosition> Validate(IEnumerable<SaleDocumentIssuePosition> positions);
    }
}
