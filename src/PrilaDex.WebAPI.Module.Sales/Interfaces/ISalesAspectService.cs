/*
 * Reads document aspects by id or by number plus a buffer flag, and updates one aspect position.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces
{
    public interface ISalesAspectService
    {

        AspectDocument GetDocumentAspects(int id);
        AspectDocument GetDocumentAspects(string number, bool buffer);

        int UpdateDocumentAspect(AspectPositionEdit aspectPosition);
    }
}
