/*
 * Lets an implementer take a changed JobSpecification and refresh its own settings from it.
 */
namespace PrilaDex.WebAPI.Core.Interfaces
{
    public interface IDynamicJobSpecification
    {
        void RefreshJobSpecificationSettings(JobSpecification jobSpecification);
    }
}
