/*
 * Runs card-index filter queries and computes paging data for them. Filter or FilterAsync asks the
 * SQL builder service for a query definition, stores it in CardIndexQueryDefinition, executes its
 * full SQL and turns the result table into a JSON array. The pagination methods then reuse that
 * stored definition's counting SQL and schema/table names. So Filter must run first on the same
 * instance, and the instance holds only one query at a time. Page totals are cached under a
 * 30-second sliding expiration keyed by schema, table and the criteria hash.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Domain.Exceptions;
using Lorvomex.WebApi.Infrastructure.Models;
using Lorvomex.WebApi.Infrastructure.Services;

namespace Lorvomex.WebApi.Infrastructure.Repositories;

public class FilterRepository
{
    private readonly SQLHelperEntityFramework _sqlHelperEntity;
    private readonly ICardIndexDynamicSqlBuilderService _cardIndexDynamicSqlBuilderService;
    /// <summary>
    /// Defaults to null when not injected; only the pagination methods read it.
    /// </summary>
    private readonly IMemoryCache _memoryCache;
    /// <summary>
    /// One options instance is shared by every pagination cache entry, giving each the same
    /// 30-second sliding window.
    /// </summary>
    private readonly MemoryCacheEntryOptions _cacheEntryOptions;

    public FilterRepository(SQLHelperEntityFramework sqlHelperEntity,
        ICardIndexDynamicSqlBuilderService cardIndexDynamicSqlBuilderService, IMemoryCache memoryCache = null)
    {
        _sqlHelperEntity = sqlHelperEntity;
        _cardIndexDynamicSqlBuilderService = cardIndexDynamicSqlBuilderService;
        _memoryCache = memoryCache;
        _cacheEntryOptions = new MemoryCacheEntryOptions
        {
            SlidingExpiration = TimeSpan.FromSeconds(30)
        };
    }

    /// <summary>
    /// Overwritten by each Filter/FilterAsync call and read by the pagination methods. A later
    /// filter on the same instance changes what pagination counts.
    /// </summary>
    public CardIndexQueryDefinition CardIndexQueryDefinition { get; private set; }

    public virtual JArray Filter(DynamicFilterCriteriaModel dynamicFilterCriteria, int userId,
        CardIndexMetadataModel cardIndexMetadataModel)
    {
        CardIndexQueryDefinition =
            _cardIndexDynamicSqlBuilderService.Build(dynamicFilterCriteria, userId, cardIndexMetadataModel);
        var data = _sqlHelperEntity.GetDataSetCommand(CardIndexQueryDefinition.FullSql,
            60, CardIndexQueryDefinition.TableName, CardIndexQueryDefinition.SqlParameters.ToArray());

        // A null DataSet or a table with no rows yields an empty JArray instead of serialized
        // output.
        if (data?.Tables[CardIndexQueryDefinition.TableName].Rows == null ||
            data.Tables[CardIndexQueryDefinition.TableName].Rows.Count <= 0)
            return new JArray();

        // Newtonsoft writes a DataTable as an array of row objects keyed by column name. That text
        // is parsed back into a JArray, and the indenting only affects the intermediate string.
        return JArray.Parse(JsonConvert.SerializeObject(data.Tables[CardIndexQueryDefinition.TableName],
            Formatting.Indented));
    }

    public virtual async Task<JArray> FilterAsync(DynamicFilterCriteriaModel dynamicFilterCriteria, int userId,
        CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
    {
        try
        {
            CardIndexQueryDefinition = await _cardIndexDynamicSqlBuilderService.BuildAsync(dynamicFilterCriteria,
                userId, cardIndexMetadataModel);
            var ds = await _sqlHelperEntity.GetDataSetCommandAsync(CardIndexQueryDefinition.FullSql,
                60, CardIndexQueryDefinition.TableName, cancellationToken,
                CardIndexQueryDefinition.SqlParameters.ToArray());

            if (ds?.Tables[CardIndexQueryDefinition.TableName].Rows == null ||
                ds.Tables[CardIndexQueryDefinition.TableName].Rows.Count <= 0)
                return new JArray();

            // Task.Run moves the CPU-bound serialize-and-parse of a possibly large table off the
            // calling thread.
            return await Task.Run(() =>
                JArray.Parse(JsonConvert.SerializeObject(ds.Tables[CardIndexQueryDefinition.TableName],
                    Formatting.Indented)));
        }
        catch (SqlException sqlException)
        {
            // SQL Server error 207 means an invalid column name. It is reported as a missing
            // column tied to the card-index definition file. Every other SqlException becomes a
            // generic SqlCommonException, and other exception types pass through unchanged.
            if (sqlException.Number == 207)
                throw new SqlColumMissingException(cardIndexMetadataModel.CardIndexDefinitionFileName);
            throw new SqlCommonException();
        }
    }

    public virtual PaginationMetadata GetPaginationMetadata(DynamicFilterCriteriaModel criteria)
    {
        // The key joins schema, table and the criteria hash, so different criteria on the same
        // table get separate entries. How well that separates them depends on the criteria type's
        // GetHashCode.
        var paginationMetadataCacheKey =
            $"GetPaginationMetadata{CardIndexQueryDefinition.Schema}.[{CardIndexQueryDefinition.TableName}]:{criteria.GetHashCode()}";
        // Page size defaults to 100 when the criteria give none.
        var pageSize = criteria.PageSize ?? 100;

        var paginationMetadata = _memoryCache.GetOrCreate(paginationMetadataCacheKey, cacheEntry =>
        {
            cacheEntry.SetOptions(_cacheEntryOptions);
            // PageNumber.Value throws when PageNumber is null, so callers must set it.
            return CreatePaginationMetadata(criteria.PageNumber.Value, pageSize);
        });

        // Only when the request hits the last cached page is the count run again and the entry
        // replaced. For example, 250 records at size 100 cache 3 pages; asking for page 3
        // recounts, so rows added since then can show up as a new page. Other pages keep the
        // cached total until the entry expires.
        if (paginationMetadata.TotalPages == criteria.PageNumber.Value)
        {
            paginationMetadata = CreatePaginationMetadata(criteria.PageNumber.Value, pageSize);
            return _memoryCache.Set(paginationMetadataCacheKey, paginationMetadata,
                _cacheEntryOptions);
        }

        return paginationMetadata;
    }

    public virtual async Task<PaginationMetadata> GetPaginationMetadataAsync(DynamicFilterCriteriaModel criteria,
        CancellationToken cancellationToken = default)
    {
        var paginationMetadataCacheKey =
            $"GetPaginationMetadata{CardIndexQueryDefinition.Schema}.[{CardIndexQueryDefinition.TableName}]:{criteria.GetHashCode()}";
        var pageSize = criteria.PageSize ?? 100;

        // Async twin with the same cache key, factory and last-page refresh.
        var paginationMetadata = await _memoryCache.GetOrCreateAsync(paginationMetadataCacheKey, async cacheEntry =>
        {
            cacheEntry.SetOptions(_cacheEntryOptions);
            return await CreatePaginationMetadataAsync(criteria.PageNumber.Value, pageSize, cancellationToken);
        });

        if (paginationMetadata.TotalPages == criteria.PageNumber.Value)
        {
            paginationMetadata = await CreatePaginationMetadataAsync(criteria.PageNumber.Value, pageSize,
                cancellationToken);
            return _memoryCache.Set(paginationMetadataCacheKey, paginationMetadata,
                _cacheEntryOptions);
        }

        return paginationMetadata;
    }

    /// <summary>
    /// Counts the records with the stored counting SQL, then derives paging from that total. For
    /// example, page 1 of 3 gives no previous page and next page 2, and page 3 of 3 gives previous
    /// 2 and no next. With zero records there are 0 total pages, so any page has no next page.
    /// </summary>
    private PaginationMetadata CreatePaginationMetadata(int currentPaginationPage, int pageSize)
    {
        var totalRecords = _sqlHelperEntity.ExecuteCommandInt(CardIndexQueryDefinition.CountingSql, 60,
            CardIndexQueryDefinition.CountingParameters.ToArray());
        var totalPages = CalculateTotalPages(totalRecords, pageSize);

        return new PaginationMetadata
        {
            CurrentPage = currentPaginationPage,
            PreviousPage = currentPaginationPage <= 1 ? null : currentPaginationPage - 1,
            NextPage = currentPaginationPage >= totalPages ? null : currentPaginationPage + 1,
            TotalRecords = totalRecords,
            TotalPages = totalPages
        };
    }

    /// <summary>
    /// Async twin of CreatePaginationMetadata, awaiting the count with the caller's cancellation
    /// token.
    /// </summary>
    private async Task<PaginationMetadata> CreatePaginationMetadataAsync(int currentPaginationPage, int pageSize,
        CancellationToken cancellationToken = default)
    {
        var totalRecords = await _sqlHelperEntity.ExecuteCommandIntAsync(CardIndexQueryDefinition.CountingSql, 60,
            cancellationToken,
            CardIndexQueryDefinition.CountingParameters.ToArray());
        var totalPages = CalculateTotalPages(totalRecords, pageSize);

        return new PaginationMetadata
        {
            CurrentPage = currentPaginationPage,
            PreviousPage = currentPaginationPage <= 1 ? null : currentPaginationPage - 1,
            NextPage = currentPaginationPage >= totalPages ? null : currentPaginationPage + 1,
            TotalRecords = totalRecords,
            TotalPages = totalPages
        };
    }

    private int CalculateTotalPages(int totalRecords, int pageSize)
    {
        // This is ceiling division done in integers: 250/100 gives 2 plus 1 for the remainder,
        // making 3, while 200 gives exactly 2. A pageSize of 0 throws DivideByZeroException, so it
        // must be positive.
        return totalRecords / pageSize + (totalRecords % pageSize != 0 ? 1 : 0);
    }
}
