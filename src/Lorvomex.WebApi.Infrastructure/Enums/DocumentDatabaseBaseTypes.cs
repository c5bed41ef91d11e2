/*
 * Short codes for document bases: Sale is 0 and Purchase is 202.
 */
namespace Lorvomex.WebApi.Infrastructure.Enums
{
    public enum DocumentDatabaseBaseTypes : short
    {
        Sale = 0,
        Purchase = 202
    }
}
