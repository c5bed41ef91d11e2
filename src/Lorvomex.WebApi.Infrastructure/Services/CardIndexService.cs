/*
 * Reads card index definition XML files from the Resources folder under the install directory
 * taken from settings, and returns schema, table and column metadata from them, with a synchronous
 * and an asynchronous form of each query. Each public call first finds and checks the file, then
 * reads a memory-cache entry whose key joins the definition name, the query name and the file's
 * last write time, so editing the file moves every query to new keys. The parsed document and the
 * values taken from it are cached in separate entries, and the value factories load the document
 * through the cache as well. Filter descriptions join the XML columns with custom fields that the
 * repository supplies.
 */
using AutoMapper;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Base.Interfaces;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Domain.Repositories;
using Lorvomex.WebApi.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Lorvomex.WebApi.Infrastructure.Services;

public class CardIndexService : ICardIndexService
{
    /// <summary>
    /// Names of the XML elements read from the definition files; XName lookups match case and
    /// spelling exactly, so each value must equal the element name in the files.
    /// </summary>
    public const string SchemaNameTag = "ShemaName";
    public const string TableNameTag = "TableName";
    public const string AlternateTableNameTag = "AlternateTableName";
    public const string ColumnDescriptionsTag = "ColumnDescriptions";
    public const string ColumnDescriptionsDtoTag = "ColumnDescriptionDTO";
    public const string FieldNameTag = "FieldName";
    public const string FieldTypeNameTag = "FieldTypeName";

    /// <summary>
    /// Key under the "HMF" settings section that holds the install directory.
    /// </summary>
    public const string LorvomexSerpInstallDir = "LorvomexSerpInstallDir";

    private readonly IMemoryCache _memoryCache;
    private readonly ICardIndexRepository _cardIndexRepository;
    private readonly ISettingsProvider _settingsProvider;

    public CardIndexService(IMemoryCache memoryCache, ICardIndexRepository cardIndexRepository, ISettingsProvider settingsProvider)
    {
        _memoryCache = memoryCache;
        _cardIndexRepository = cardIndexRepository;
        _settingsProvider = settingsProvider;
    }

    /// <summary>
    /// Builds installDir/Resources/&lt;CardIndexDefinitionFileName&gt;.xml and throws
    /// ArgumentOutOfRangeException if it is absent; every query calls this before touching the
    /// cache, so a removed file fails even while its values are still cached.
    /// </summary>
    private System.IO.FileInfo GetCardIndexDefinitionInfo(CardIndexMetadataModel cardIndexMetadataModel)
    {

        // A missing setting becomes an empty string, which leaves the relative path
        // "Resources/<name>.xml", resolved against the process working directory.
        var serpInstallDir = _settingsProvider.GetString("HMF", LorvomexSerpInstallDir) ?? string.Empty;


        var serp2KFileInfo = new System.IO.FileInfo(System.IO.Path.Combine(serpInstallDir, "Resources", $"{cardIndexMetadataModel.CardIndexDefinitionFileName}.xml"));

        if (!serp2KFileInfo.Exists)
        {
            throw new ArgumentOutOfRangeException("CardIndexDefinitionFileName", $"Definicja CardIndex '{cardIndexMetadataModel.CardIndexDefinitionFileName}' nie została odnaleziona. Sprawdź poprawność ścieżki folderu instalacji SERP w konfiguratorze.");
        }

        return serp2KFileInfo;
    }
    /// <summary>
    /// Uses the file's UTC last write time, formatted as RFC 1123 (for example "Mon, 03 Feb 2025
    /// 10:15:30 GMT"), as the version part of cache keys; the format keeps whole seconds only, so
    /// two writes within one second give the same key.
    /// </summary>
    private string GetCardIndexUniqueHas(System.IO.FileInfo cardIndex)
    {
        return cardIndex.LastWriteTimeUtc.ToString("R");
    }


    private XDocument? LoadXDoc(CardIndexMetadataModel cardIndexMetadataModel)
    {
        var cardIndexDefinitionInfo = GetCardIndexDefinitionInfo(cardIndexMetadataModel);

        // The async loader uses the same key, so a document parsed by either path is reused by the
        // other; entries expire after 15 minutes without access.
        return _memoryCache.GetOrCreate($"{cardIndexMetadataModel.CardIndexDefinitionFileName}:LoadXDoc:{GetCardIndexUniqueHas(cardIndexDefinitionInfo)}",
            (cacheEntry) =>
            {
                cacheEntry.SlidingExpiration = TimeSpan.FromMinutes(15);
                return XDocument.Load(cardIndexDefinitionInfo.FullName);
            });
    }

    private Task<XDocument?> LoadXDocAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
    {
        var cardIndexDefinitionInfo = GetCardIndexDefinitionInfo(cardIndexMetadataModel);

        return _memoryCache.GetOrCreateAsync($"{cardIndexMetadataModel.CardIndexDefinitionFileName}:LoadXDoc:{GetCardIndexUniqueHas(cardIndexDefinitionInfo)}",
            (cacheEntry) =>
            {
                cacheEntry.SlidingExpiration = TimeSpan.FromMinutes(15);
                // Task.Run moves the blocking file parse off the calling thread; the token only
                // stops the task if cancellation comes before it starts.
                return Task.Run(() =>
                {
                    return XDocument.Load(cardIndexDefinitionInfo.FullName);
                }, cancellationToken);
            })!;
    }

    public string? GetShemaName(CardIndexMetadataModel cardIndexMetadataModel)
    {
        var cardIndexDefinitionInfo = GetCardIndexDefinitionInfo(cardIndexMetadataModel);
        return _memoryCache.GetOrCreate($"{cardIndexMetadataModel.CardIndexDefinitionFileName}:GetShemaName:{GetCardIndexUniqueHas(cardIndexDefinitionInfo)}",
            (cacheEntry) =>
            {
                cacheEntry.SlidingExpiration = TimeSpan.FromMinutes(15);
                return LoadXDoc(cardIndexMetadataModel)?.Root?.Element(SchemaNameTag)?.Value;
            });
    }

    public async Task<string?> GetShemaNameAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
    {
        var cardIndexDefinitionInfo = GetCardIndexDefinitionInfo(cardIndexMetadataModel);
        return await _memoryCache.GetOrCreateAsync($"{cardIndexMetadataModel.CardIndexDefinitionFileName}:GetShemaName:{GetCardIndexUniqueHas(cardIndexDefinitionInfo)}",
             async (cacheEntry) =>
            {
                cacheEntry.SlidingExpiration = TimeSpan.FromMinutes(15);
                var xml = await LoadXDocAsync(cardIndexMetadataModel, cancellationToken);
                return xml?.Root?.Element(SchemaNameTag)?.Value;
            });
    }
    /// <summary>
    /// Returns null when neither table element holds a value, whereas GetTableNameAsync throws in
    /// that case.
    /// </summary>
    public string? GetTableName(CardIndexMetadataModel cardIndexMetadataModel)
    {
        var cardIndexDefinitionInfo = GetCardIndexDefinitionInfo(cardIndexMetadataModel);
        return _memoryCache.GetOrCreate($"{cardIndexMetadataModel.CardIndexDefinitionFileName}:GetTableName:{GetCardIndexUniqueHas(cardIndexDefinitionInfo)}",
            (cacheEntry) =>
            {
                cacheEntry.SlidingExpiration = TimeSpan.FromMinutes(15);
                var xml = LoadXDoc(cardIndexMetadataModel);
                // With UseGUKInCardIndex true both lookups read <TableName>; otherwise
                // <AlternateTableName> is tried first and <TableName> is the fallback. A file
                // holding only <TableName>X</TableName> yields X in either mode.
                return xml?.Root?.Element(GetTableTagName())?.Value ?? xml?.Root?.Element(TableNameTag)?.Value;
            });
    }

    public async Task<string?> GetTableNameAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
    {
        var cardIndexDefinitionInfo = GetCardIndexDefinitionInfo(cardIndexMetadataModel);
        return await _memoryCache.GetOrCreateAsync($"{cardIndexMetadataModel.CardIndexDefinitionFileName}:GetTableName:{GetCardIndexUniqueHas(cardIndexDefinitionInfo)}",
             async (cacheEntry) =>
             {
                 cacheEntry.SlidingExpiration = TimeSpan.FromMinutes(15);
                 var xml = await LoadXDocAsync(cardIndexMetadataModel, cancellationToken);
                 var tableTagName = await GetTableTagNameAsync(cancellationToken);
                 var tableName = xml?.Root?.Element(tableTagName)?.Value ?? xml?.Root?.Element(TableNameTag)?.Value;
                 // An empty element such as <TableName/> also fails here, not just a missing one.
                 if (string.IsNullOrEmpty(tableName))
                 {
                     throw new InvalidOperationException($"Definicja CardIndex {cardIndexDefinitionInfo.Name} nie posiada zdefiniowanej tabeli dla elementu <{TableNameTag}>");
                 }

                 return tableName;
             });
    }

    /// <summary>
    /// Expects the &lt;ColumnDescriptions&gt; section: without it Select gets null and throws
    /// ArgumentNullException, while the async form returns null. A column lacking &lt;FieldName&gt;
    /// throws NullReferenceException in both.
    /// </summary>
    public virtual List<string>? GetColumnName(CardIndexMetadataModel cardIndexMetadataModel)
    {
        return GetMetadataColumnDescriptionsXElements(cardIndexMetadataModel)!.Select(x => x.Element(FieldNameTag)!.Value).ToList();
    }

    public virtual async Task<List<string>?> GetColumnNameAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
    {
        var metadataCardIndexColumns = await GetMetadataColumnDescriptionsXElementsAsync(cardIndexMetadataModel, cancellationToken);
        return metadataCardIndexColumns?.Select(x => x.Element(FieldNameTag)!.Value).ToList();
    }

    /// <summary>
    /// Lists the definition's columns first, then the custom fields, each with the full set of
    /// column operator names, plus the global operator names for the whole card index.
    /// </summary>
    public MetadataCardIndexFilterDescription? GetColumnsDescriptions(CardIndexMetadataModel cardIndexMetadataModel)
    {
        var columnOperators = GetColumnOperators();
        var list = GetMetadataColumnDescriptionsXElements(cardIndexMetadataModel)!.Select(x => new MetadataColumnFilterDescription
        {
            Name = x.Element(FieldNameTag)!.Value,
            Type = x.Element(FieldTypeNameTag)!.Value,
            Operators = columnOperators,
        }).ToList();



        // Custom fields come from the repository on every call and are not cached; they take
        // Symbol as the name and keep the field's own Type.
        list.AddRange(_cardIndexRepository.GetCustomFieldsForCardIndex(cardIndexMetadataModel).Select(x => new MetadataColumnFilterDescription
        {
            Name = x.Symbol!,
            Type = x.Type,
            Operators = columnOperators,
        }));

        return new MetadataCardIndexFilterDescription
        {
            Name = cardIndexMetadataModel.CardIndexDefinitionFileName,
            GlobalOperators = GetGlobalOperators(),
            Columns = list,
        };
    }

    public async Task<MetadataCardIndexFilterDescription?> GetColumnsDescriptionsAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
    {
        var metadataCardIndexColumns = await GetMetadataColumnDescriptionsXElementsAsync(cardIndexMetadataModel, cancellationToken);
        var columnOperators = GetColumnOperators();

        // Every column shares the single operator name array made above.
        var list = metadataCardIndexColumns!.Select(x => new MetadataColumnFilterDescription
        {
            Name = x.Element(FieldNameTag)!.Value,
            Type = x.Element(FieldTypeNameTag)!.Value,
            Operators = columnOperators,
        }).ToList();


        var customFields = await _cardIndexRepository.GetCustomFieldsForCardIndexAsync(cardIndexMetadataModel, cancellationToken);
        list.AddRange(customFields.Select(x => new MetadataColumnFilterDescription
        {
            Name = x.Symbol!,
            Type = x.Type,
            Operators = columnOperators,
        }));

        return new MetadataCardIndexFilterDescription
        {
            Name = cardIndexMetadataModel.CardIndexDefinitionFileName,
            GlobalOperators = GetGlobalOperators(),
            Columns = list,
        };
    }

    /// <summary>
    /// Enum.GetNames returns the names ordered by their underlying values.
    /// </summary>
    private IEnumerable<string> GetGlobalOperators()
    {
        return Enum.GetNames(typeof(GlobalOperatorValueEnum));
    }

    private IEnumerable<string> GetColumnOperators()
    {
        return Enum.GetNames(typeof(OperatorValueEnum));
    }



    /// <summary>
    /// Asks the repository on each call; the answer is not cached here, though GetTableName caches
    /// the table name it leads to.
    /// </summary>
    private XName GetTableTagName()
    {
        return _cardIndexRepository.UseGUKInCardIndex()
            ? TableNameTag
            : AlternateTableNameTag;
    }

    private async Task<XName> GetTableTagNameAsync(CancellationToken cancellationToken = default)
    {
        return await _cardIndexRepository.UseGUKInCardIndexAsync(cancellationToken)
        ? TableNameTag
        : AlternateTableNameTag;
    }

    /// <summary>
    /// The cached value is a deferred Elements() query over the cached document, so it is evaluated
    /// again on each enumeration and reads that document as it stands.
    /// </summary>
    private IEnumerable<XElement>? GetMetadataColumnDescriptionsXElements(CardIndexMetadataModel cardIndexMetadataModel)
    {
        var cardIndexDefinitionInfo = GetCardIndexDefinitionInfo(cardIndexMetadataModel);

        return _memoryCache.GetOrCreate($"{cardIndexMetadataModel.CardIndexDefinitionFileName}:GetMetadataColumnDescriptionsXElements:{GetCardIndexUniqueHas(cardIndexDefinitionInfo)}",
            (cacheEntry) =>
            {
                cacheEntry.SlidingExpiration = TimeSpan.FromMinutes(15);
                return LoadXDoc(cardIndexMetadataModel)?.Root?.Element(ColumnDescriptionsTag)?.Elements(ColumnDescriptionsDtoTag);
            });
    }

    private async Task<IEnumerable<XElement>?> GetMetadataColumnDescriptionsXElementsAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
    {
        var cardIndexDefinitionInfo = GetCardIndexDefinitionInfo(cardIndexMetadataModel);

        return await _memoryCache.GetOrCreateAsync($"{cardIndexMetadataModel.CardIndexDefinitionFileName}:GetMetadataColumnDescriptionsXElements:{GetCardIndexUniqueHas(cardIndexDefinitionInfo)}",
            async (cacheEntry) =>
            {
                cacheEntry.SlidingExpiration = TimeSpan.FromMinutes(15);
                var xml = await LoadXDocAsync(cardIndexMetadataModel, cancellationToken);
                return xml?.Root?.Element(ColumnDescriptionsTag)?.Elements(ColumnDescriptionsDtoTag);
            });
    }

    /// <summary>
    /// Returns an empty list when the section is missing, and uses empty strings for a missing name
    /// or type, so callers never see nulls.
    /// </summary>
    public virtual List<(string, string)>? GetFieldNameAndType(CardIndexMetadataModel cardIndexMetadataModel)
    {
        var metadataCardIndexColumns = GetMetadataColumnDescriptionsXElements(cardIndexMetadataModel);
        if (metadataCardIndexColumns == null)
        {
            return new List<(string, string)>();
        }

        return metadataCardIndexColumns.Select(e => (e.Element(FieldNameTag)?.Value ?? string.Empty, e.Element(FieldTypeNameTag)?.Value ?? string.Empty)).ToList();
    }

    /// <summary>
    /// Unlike the synchronous form, returns null for a missing section and keeps null for a missing
    /// name or type.
    /// </summary>
    public virtual async Task<List<(string?, string?)>?> GetFieldNameAndTypeAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
    {
        var metadataCardIndexColumns = await GetMetadataColumnDescriptionsXElementsAsync(cardIndexMetadataModel, cancellationToken);
        return metadataCardIndexColumns?.Select(e => (e.Element(FieldNameTag)?.Value, e.Element(FieldTypeNameTag)?.Value)).ToList();
    }
}
