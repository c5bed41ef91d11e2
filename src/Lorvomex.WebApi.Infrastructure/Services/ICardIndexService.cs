using Lorvomex.WebApi.Domain.DTOs;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.Infrastructure.Services
{
    /// <summary>
    /// Interfejs opisujący serwis zwracający informacje o rekordach indeksu
    /// </summary>
    public interface ICardIndexService
    {
        /// <summary>
        /// Zwraca nazwy kolumn w zależności od tabeli
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <returns></returns>
        List<string> GetColumnName(CardIndexMetadataModel cardIndexMetadataModel);

        /// <summary>
        /// Zwraca nazwy kolumn w zależności od tabeli
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<List<string>> GetColumnNameAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default);

        /// <summary>
        /// Zwraca opisy kolumn (ciąg opisów) w zależności od tabeli
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <returns></returns>
        MetadataCardIndexFilterDescription GetColumnsDescriptions(CardIndexMetadataModel cardIndexMetadataModel);

        /// <summary>
        /// Zwraca opisy kolumn (ciąg opisów) w zależności od tabeli
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<MetadataCardIndexFilterDescription> GetColumnsDescriptionsAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default);

        /// <summary>
        /// Zwraca nazwę schemy w zależności od tabeli
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <returns></returns>
        string GetShemaName(CardIndexMetadataModel cardIndexMetadataModel);

        /// <summary>
        /// Zwraca nazwę schemy w zależności od tabeli
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<string> GetShemaNameAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default);

        /// <summary>
        /// Zwraca nazwę tabeli z bazy danych w zależności od obiektu
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <returns></returns>
        string GetTableName(CardIndexMetadataModel cardIndexMetadataModel);

        /// <summary>
        /// Zwraca nazwę tabeli z bazy danych w zależności od obiektu
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<string> GetTableNameAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default);

        /// <summary>
        /// Zwraca nazwy i typy kolumn
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <returns></returns>
        List<(string columnName, string columnType)> GetFieldNameAndType(CardIndexMetadataModel cardIndexMetadataModel);

        /// <summary>
        /// Zwraca nazwy i typy kolumn
        /// </summary>
        /// <param name="cardIndexMetadataModel"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<List<(string columnName, string columnType)>> GetFieldNameAndTypeAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default);
    }
}
