/*
 * Looks up the custom-field definitions of a card index and reads a work-parameter flag about that
 * index. Both lookups come in sync and async pairs. The custom-field lookup turns the metadata
 * model into four SQL parameters and runs one fixed raw SQL query through a short-lived context
 * from the factory. It materialises the rows before that context is disposed. The flag is read
 * through the generic work-parameters repository and kept in the shared memory cache under one
 * key, so a value stored by either variant serves the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Domain.Repositories;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Microsoft.Data.SqlClient;

namespace Lorvomex.WebApi.Infrastructure.Repositories;

public class CardIndexRepository : ICardIndexRepository
{
    private readonly IDbContextFactory<WebApiDbContext> _contextFactory;
    private readonly IGenericRepository<WorkParametersModel> _workParametersRepository;
    private readonly IMemoryCache _memoryCache;
    /// <summary>
    /// Id of the work-parameter row that both flag methods fetch with GetById/GetByIdAsync.
    /// </summary>
    public const int UseGukInCardindexWorkParameter = 2455;
    /// <summary>
    /// Shared cache key for the flag. The sync and async readers use the same entry.
    /// </summary>
    private const string CacheGukKey = "8BAFBFEB-D0E1-4F34-AAA6-40F7D86391CD";

    /// <summary>
    /// The CTE picks the classification rows that match type table, owner and type name. A null
    /// Guid falls back to the default-GUID parameter. The main query joins classifications on that
    /// GUID to their dimensions and returns one row per dimension with normalized column name,
    /// symbol and CLR type. FromSqlRaw maps columns to the model by name, so the aliases
    /// ColumnName, Symbol and Type must match its properties.
    /// </summary>
    private const string CardIndexCustomFieldsDefinitionSql =
        """

                            ;WITH CFDefinition AS (SELECT ISNULL([TableNamePrefix], '') + [TableName] ClassificationTableName, ISNULL([Guid], @defaultClassificationTableGuid) ClassificationTableGuid
            		                FROM [SSCommon].[STClasifications] 
            		                WHERE [TypeTable] = @typeTable AND [Owner] = @owner AND [TypeName] = @typeName)
                            SELECT
                                [Common].[GetNormalizedColumnNameForCustomField](dim.[Symbol]) [ColumnName],
                                [Common].[GetNormalizedSymbolForCustomField](dim.[Symbol]) [Symbol],
                                dim.[DimCLRType] [Type]
                            FROM SSCommon.STClasifications clas
                            JOIN CFDefinition def on clas.[Guid] = def.ClassificationTableGuid
                            JOIN [SSCommon].[STClasificationDims] clasDim ON clasDim.[ClasificationsDefId] = clas.[ClasificationsDefId]
                            JOIN [SSCommon].[STDimensions] dim ON dim.[Id] = clasDim.[DimensionsId];
            """;

    public CardIndexRepository(
        IDbContextFactory<WebApiDbContext> contextFactory,
        IGenericRepository<WorkParametersModel> workParametersRepository,
        IMemoryCache memoryCache)
    {
        _contextFactory = contextFactory;
        _workParametersRepository = workParametersRepository;
        _memoryCache = memoryCache;
    }

    public IList<CardIndexCustomFieldsDefinitionModel> GetCustomFieldsForCardIndex(
        CardIndexMetadataModel cardIndexMetadataModel)
    {
        // A new parameter array is built for every call because a SqlParameter can belong to only
        // one command's parameter collection at a time.
        var parameters = PrepareParameters(cardIndexMetadataModel);
        using var dbContext = _contextFactory.CreateDbContext();
        // ToList runs the query while the context is still alive; a deferred query returned past
        // the using would hit a disposed context.
        return dbContext
            .Set<CardIndexCustomFieldsDefinitionModel>()
            .FromSqlRaw(CardIndexCustomFieldsDefinitionSql, parameters)
            .ToList();
    }

    public async Task<List<CardIndexCustomFieldsDefinitionModel>> GetCustomFieldsForCardIndexAsync(
        CardIndexMetadataModel cardIndexMetadataModel,
        CancellationToken cancellationToken = default)
    {
        var parameters = PrepareParameters(cardIndexMetadataModel);
        using var dbContext = _contextFactory.CreateDbContext();
        return await dbContext
            .Set<CardIndexCustomFieldsDefinitionModel>()
            .FromSqlRaw(CardIndexCustomFieldsDefinitionSql, parameters)
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// The flag is true when the row is missing, when NumericValue is null, or when it equals 1;
    /// for example 0 or 2 give false. The result is cached with a 5-second sliding expiration, so
    /// every read inside that window extends it.
    /// </summary>
    public bool UseGUKInCardIndex()
    {
        return _memoryCache.GetOrCreate(CacheGukKey, cacheEntry =>
        {
            cacheEntry.SlidingExpiration = TimeSpan.FromSeconds(5);
            return (_workParametersRepository.GetById(UseGukInCardindexWorkParameter)?.NumericValue ?? 1) == 1;
        });
    }

    public async Task<bool> UseGUKInCardIndexAsync(CancellationToken cancellationToken = default)
    {
        // The async path checks and fills the cache by hand rather than through GetOrCreate, so it
        // can await the repository. Concurrent callers that miss together each run the query, and
        // the last Set stays in the cache.
        if (_memoryCache.TryGetValue(CacheGukKey, out bool cachedValue))
        {
            return cachedValue;
        }

        var setting =
            await _workParametersRepository.GetByIdAsync(UseGukInCardindexWorkParameter, cancellationToken);

        // The same default rule as the sync method applies, so both variants agree on the cached
        // value.
        var value = (setting?.NumericValue ?? 1) == 1;
        _memoryCache.Set(CacheGukKey, value,
            new MemoryCacheEntryOptions { SlidingExpiration = TimeSpan.FromSeconds(5) });
        return value;
    }

    private object[] PrepareParameters(CardIndexMetadataModel cardIndexMetadataModel)
    {
        // The parameter names must match the @-placeholders in CardIndexCustomFieldsDefinitionSql
        // exactly.
        return [
            new SqlParameter("@defaultClassificationTableGuid", cardIndexMetadataModel.DefaultClassificationTableGuid),
            new SqlParameter("@typeTable", cardIndexMetadataModel.TableType),
            new SqlParameter("@owner", cardIndexMetadataModel.Owner),
            new SqlParameter("@typeName", cardIndexMetadataModel.TypeName)
        ];
    }
}
