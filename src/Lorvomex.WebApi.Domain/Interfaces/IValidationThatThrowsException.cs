/*
 * Validator that reports failures by throwing; it is contravariant, so base-type validators also
 * serve derived types.
 */
namespace Lorvomex.WebApi.Domain.Interfaces
{
    public interface IValidationThatThrowsException<in T> where T : class
    {
        void Validate(T entity);
    }
}
