using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Infrastructure.Models;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.Infrastructure.Services
{
    /// <summary>
    /// Interfejs serwisu tworzącego komendę sql dostosowaną do obiektu indeksu
    /// </summary>
    public interface ICardIndexDynamicSqlBuilderService
    {
        /// <summary>
        /// Zwraca komendę Sql odpowiadającą danemu zapytaniu
        /// </summary>
        /// <param name="filterGroup"></param>
        /// <param name="userId"></param>
        /// <param name="cardIndexMetadataModel"></param>
        /// <returns></returns>
        CardIndexQueryDefinition Build(
            DynamicFilterCriteriaModel filterGroup,
            int userId,
            CardIndexMetadataModel cardIndexMetadataModel);

        /// <summary>
        /// Zwraca komendę Sql odpowiadającą danemu zapytaniu
        /// </summary>
        /// <param name="filterGroup"></param>
        /// <param name="userId"></param>
        /// <param name="cardIndexMetadataModel"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<CardIndexQueryDefinition> BuildAsync(DynamicFilterCriteriaModel filterGroup, int userId, CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default);
    }
}
