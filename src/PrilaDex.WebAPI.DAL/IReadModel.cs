namespace PrilaDex.WebAPI.DAL
{
    /// <summary>
    /// Znacznik modelu odczytywanego z bazy danych przez <see cref="Adapters.BaseReadOnlyDataAdapter{TModel}"/>.
    /// </summary>
    public interface IReadModel
    {
    }
}
