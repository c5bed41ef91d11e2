/*
 * Assigns fixed short values to five document-type shortcut names.
 */
namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    public enum DocumentsTypesDescriptionsEnum:short
    {
        ZMO = 5418,
        FVS = 5400,
        FKS = 5401,
        WZM = 5404,
        PZM = 5406
    }
}
