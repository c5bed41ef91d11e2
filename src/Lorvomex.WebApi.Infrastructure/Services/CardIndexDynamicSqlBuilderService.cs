/*
 * Builds two parameterized SQL Server statements for one card index: a sorted, optionally paged
 * SELECT of the index's columns and custom fields, and a SELECT COUNT(*) over the same WHERE
 * clause. Build or BuildAsync clears per-call state, loads schema, table, column types and custom
 * fields for the metadata, then generates the full query before the counting one. The WHERE text
 * is built once by recursing over nested filter groups and cached in _whereClause, and each simple
 * condition adds one parameter to each of two lists, one per statement. Filter and ORDER BY column
 * names are checked against the index's allowed columns before any text is emitted. The instance
 * keeps this state in fields, so one Build must finish before another starts on the same object.
 */
using Microsoft.Data.SqlClient;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Domain.Repositories;
using Lorvomex.WebApi.Infrastructure.Enums;
using Lorvomex.WebApi.Infrastructure.Messages;
using Lorvomex.WebApi.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.Infrastructure.Services
{
    public class CardIndexDynamicSqlBuilderService : ICardIndexDynamicSqlBuilderService, IDisposable
    {
        private readonly ICardIndexService _cardIndexService;
        private readonly ICardIndexRepository _cardIndexRepository;
        /// <summary>
        /// Parameters for the full query: one per simple filter condition, followed by the two
        /// paging parameters when a page is requested.
        /// </summary>
        private readonly List<SqlParameter> _sqlWhereParameters;
        /// <summary>
        /// Parameters for the counting query. They mirror the filter parameters in
        /// _sqlWhereParameters as separate objects and never include paging parameters.
        /// </summary>
        private readonly List<SqlParameter> _sqlCountingParameters;
        /// <summary>
        /// Non-text SQL types for which a LIKE-style operator with a null or empty value gets a
        /// type-specific error. This set is consulted only on that null-or-empty path.
        /// </summary>
        private readonly HashSet<SqlDbType> _likeBlockedTypes;

        public CardIndexDynamicSqlBuilderService(ICardIndexService cardIndexService, ICardIndexRepository cardIndexRepository)
        {
            _cardIndexService = cardIndexService;
            _cardIndexRepository = cardIndexRepository;
            _sqlWhereParameters = new List<SqlParameter>();
            _sqlCountingParameters = new List<SqlParameter>();
            _likeBlockedTypes = new HashSet<SqlDbType>
            {
                SqlDbType.BigInt, SqlDbType.Binary, SqlDbType.Bit, SqlDbType.DateTime,
                SqlDbType.Decimal, SqlDbType.Float, SqlDbType.Image, SqlDbType.Int, SqlDbType.Money,
                SqlDbType.Real, SqlDbType.UniqueIdentifier, SqlDbType.SmallDateTime, SqlDbType.SmallInt,
                SqlDbType.SmallMoney, SqlDbType.Timestamp, SqlDbType.TinyInt, SqlDbType.Structured,
                SqlDbType.DateTime2, SqlDbType.DateTimeOffset, SqlDbType.Time, SqlDbType.Date
            };
        }

        private string _cardIndexName;
        private string _tableName;
        private string _fullSql;
        private string _schema;
        private string _countingSql;
        /// <summary>
        /// Cached WHERE body. The full query builds it, and the counting query reuses it through
        /// ??= so filter parameters are not added a second time.
        /// </summary>
        private string _whereClause;
        private IList<(string ColumnName, string FieldType)> _columnAndFieldType;
        private IList<CardIndexCustomFieldsDefinitionModel> _customFields;
        private CardIndexMetadataModel _cardIndexMetadataModel;

        /// <summary>
        /// Synchronous counterpart of BuildAsync. Both follow the same steps and return copies of
        /// the parameter lists, so clearing or reusing the lists on a later call does not change a
        /// definition that was already returned.
        /// </summary>
        public CardIndexQueryDefinition Build(DynamicFilterCriteriaModel filterGroup, int userId, CardIndexMetadataModel cardIndexMetadataModel)
        {
            ResetState();
            _cardIndexMetadataModel = cardIndexMetadataModel;
            _cardIndexName = cardIndexMetadataModel.CardIndexDefinitionFileName;
            _schema = _cardIndexService.GetShemaName(cardIndexMetadataModel);
            _tableName = _cardIndexService.GetTableName(cardIndexMetadataModel);
            _columnAndFieldType = _cardIndexService.GetFieldNameAndType(cardIndexMetadataModel);
            _customFields = _cardIndexRepository.GetCustomFieldsForCardIndex(cardIndexMetadataModel);

            // The full query must run first. It fills _whereClause and the filter parameters, and
            // paging then appends @rowsOffset and @rowsCount after them, which keeps the
            // Count-based parameter names unique.
            _fullSql = CreateFullSqlQuery(filterGroup, userId);
            _countingSql = CreateCountingSqlQuery(filterGroup, userId);

            return new CardIndexQueryDefinition
            {
                CardIndexName = _cardIndexName,
                SqlParameters = new List<SqlParameter>(_sqlWhereParameters), // Defensive copy
                FullSql = _fullSql,
                Schema = _schema,
                TableName = _tableName,
                CountingParameters = new List<SqlParameter>(_sqlCountingParameters), // Defensive copy
                CountingSql = _countingSql
            };
        }

        public async Task<CardIndexQueryDefinition> BuildAsync(DynamicFilterCriteriaModel filterGroup, int userId, CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default)
        {
            ResetState();
            _cardIndexMetadataModel = cardIndexMetadataModel;
            _cardIndexName = cardIndexMetadataModel.CardIndexDefinitionFileName;
            _schema = await _cardIndexService.GetShemaNameAsync(cardIndexMetadataModel, cancellationToken);
            _tableName = await _cardIndexService.GetTableNameAsync(cardIndexMetadataModel, cancellationToken);
            _columnAndFieldType = await _cardIndexService.GetFieldNameAndTypeAsync(cardIndexMetadataModel, cancellationToken);
            _customFields = await _cardIndexRepository.GetCustomFieldsForCardIndexAsync(cardIndexMetadataModel, cancellationToken);

            _fullSql = CreateFullSqlQuery(filterGroup, userId);
            _countingSql = CreateCountingSqlQuery(filterGroup, userId);

            return new CardIndexQueryDefinition
            {
                CardIndexName = _cardIndexName,
                SqlParameters = new List<SqlParameter>(_sqlWhereParameters), // Defensive copy
                FullSql = _fullSql,
                Schema = _schema,
                TableName = _tableName,
                CountingParameters = new List<SqlParameter>(_sqlCountingParameters), // Defensive copy
                CountingSql = _countingSql
            };
        }

        /// <summary>
        /// Emits the set-user call, then COUNT(*) over the aliased table, plus the cached WHERE
        /// when there are filters. It has no ORDER BY or paging, so only filter parameters apply to
        /// it.
        /// </summary>
        private string CreateCountingSqlQuery(DynamicFilterCriteriaModel filterGroup, int userId)
        {
            // userId is an int, so concatenating it adds only digits to the batch.
            var sql = new StringBuilder(@"EXEC SSCommon.sp_SetAppUserID @UserId = ");
            sql.Append(userId);
            sql.AppendLine();
            sql.Append("SELECT COUNT(*) FROM ");
            sql.Append(_schema);
            sql.Append(".");
            sql.Append(_tableName);
            sql.Append(" AS PCX");

            // With an empty filter list no WHERE is emitted, and _whereClause stays null.
            if (filterGroup.Filters.Any())
            {
                sql.AppendLine();
                sql.Append("WHERE ");
                sql.Append(_whereClause ??= PrepareGroupOfConditionsQueryPart(filterGroup));
            }

            return sql.ToString();
        }

        /// <summary>
        /// Selects every known column, bracketed and prefixed with the PCX alias, then any custom
        /// fields, the optional WHERE, and the ORDER BY or paging tail.
        /// </summary>
        private string CreateFullSqlQuery(DynamicFilterCriteriaModel filterGroup, int userId)
        {
            var columnList = string.Join(", ", _columnAndFieldType.Select(x => "PCX." + GetSafeColumnName(x.ColumnName)));

            var sql = new StringBuilder(@"EXEC SSCommon.sp_SetAppUserID @UserId = ");
            sql.Append(userId);
            sql.AppendLine();
            sql.Append("SELECT ");
            sql.Append(columnList);
            // Adds nothing, or a comma-led list of custom columns aliased to their symbols.
            sql.Append(GetCustomFileldsSql(_customFields));
            sql.AppendLine();
            sql.Append("FROM ");
            sql.Append(_schema);
            sql.Append(".");
            sql.Append(_tableName);
            sql.Append(" AS PCX");

            if (filterGroup.Filters.Any())
            {
                sql.AppendLine();
                sql.Append("WHERE ");
                sql.Append(_whereClause ??= PrepareGroupOfConditionsQueryPart(filterGroup));
            }

            var orderBy = GetOrderByClausule(filterGroup.OrderBy);

            // Paging applies only when PageNumber is set. PageSize alone does nothing.
            if (filterGroup.PageNumber != null)
            {
                orderBy = GetPagingClausule(orderBy, filterGroup.PageNumber.Value, filterGroup.PageSize, _sqlWhereParameters);
            }

            if (orderBy.Length > 0)
            {
                sql.AppendLine();
                sql.Append(orderBy);
            }

            return sql.ToString();
        }

        /// <summary>
        /// Parses entries like "Name", "Name desc" or "[Name] ASC" into a bracketed, validated
        /// ORDER BY list. It returns an empty builder when there are no entries, which the caller
        /// treats as no sorting.
        /// </summary>
        private StringBuilder GetOrderByClausule(string[] orderByValues)
        {
            var orderBySqlClausule = new StringBuilder();
            if (orderByValues == null || orderByValues.Length == 0)
            {
                return orderBySqlClausule;
            }

            var allowedColumns = _cardIndexService.GetColumnName(_cardIndexMetadataModel);
            var possibleSortDirections = new string[] { "ASC", "DESC" };

            orderBySqlClausule.Append("ORDER BY ");

            foreach (var orderBy in orderByValues)
            {
                // Only a zero-length entry is caught here. Whitespace is trimmed on the next line.
                if (orderBy.Length == 0)
                {
                    throw new IndexOutOfRangeException("W definicji 'ORDER BY' nie podano nazwy kolumny do sortowania.");
                }

                // A leading '[' means the name runs to ']'; otherwise it runs to the first space.
                // Example: "[Name] desc" reads Name and stops at index 5 on ']'. "Name asc" reads
                // Name and stops at index 4 on the space.
                var orderBySpan = orderBy.Trim().AsSpan();
                var endChar = orderBySpan[0] == '[' ? ']' : ' ';

                var columnName = new StringBuilder();
                int cnIndex = orderBySpan[0] == '[' ? 1 : 0;
                // do-while copies at least one character, so the name is never empty.
                do
                {
                    columnName.Append(orderBySpan[cnIndex]);
                    cnIndex++;
                }
                while (cnIndex < orderBySpan.Length && orderBySpan[cnIndex] != endChar);

                // The direction is only parsed after the column passes this check, so an unknown
                // column is reported before a bad direction.
                if (!allowedColumns.Contains(columnName.ToString()))
                {
                    throw new IndexOutOfRangeException($"W definicji 'ORDER BY' została użyta kolumna '{columnName}', po której nie można sortować.");
                }

                orderBySqlClausule.Append(GetSafeColumnName(columnName));

                // The name reached the end of the text, or the text ends on the closing bracket,
                // as in "Name" (cnIndex 4 = Length 4) or "[Name]" (cnIndex 5 = Length−1), so no
                // direction is appended.
                if (orderBySpan.Length == cnIndex || (orderBySpan[0] == '[' && orderBySpan.Length - 1 == cnIndex))
                {
                    orderBySqlClausule.Append(',');
                    orderBySqlClausule.Append(' ');
                }
                else if (orderBySpan.Length - 1 > cnIndex)
                {
                    // The skip is 2 after a bracket (']' plus the space) and 1 otherwise. For
                    // "[Name] desc", Slice(7) gives "desc", which becomes "DESC".
                    var sortDirection = orderBySpan.Slice(cnIndex + (orderBySpan[0] == '[' ? 2 : 1)).ToString().Trim().ToUpperInvariant();

                    if (!possibleSortDirections.Contains(sortDirection, StringComparer.InvariantCultureIgnoreCase))
                    {
                        throw new IndexOutOfRangeException($"W definicji 'ORDER BY' użyto kierunku '{sortDirection}', " +
                            $"który nie znajduje się na liście dopuszczalnych kierunków sortowania");
                    }

                    orderBySqlClausule.Append(' ');
                    orderBySqlClausule.Append(sortDirection);
                    orderBySqlClausule.Append(',');
                    orderBySqlClausule.Append(' ');
                }
            }
            // Drops the trailing ", " that every entry leaves behind.
            return orderBySqlClausule.Remove(orderBySqlClausule.Length - 2, 2);
        }


        /// <summary>
        /// Appends OFFSET/FETCH to the given ORDER BY. When there is no sorting it falls back to
        /// ORDER BY [ID], and that fallback requires an ID column, because OFFSET needs an ORDER
        /// BY.
        /// </summary>
        private StringBuilder GetPagingClausule(StringBuilder orderByClausule, int pageNumber, int? pageSize, List<SqlParameter> sqlParameters)
        {
            if (orderByClausule.Length > 0)
            {
                orderByClausule.AppendLine();
            }
            else
            {
                var allowedColumns = _cardIndexService.GetColumnName(_cardIndexMetadataModel);
                // The ID lookup ignores case.
                if (!allowedColumns.Contains("ID", StringComparer.InvariantCultureIgnoreCase))
                {
                    throw new IndexOutOfRangeException($"Paginacja zapytań wymaga zdefiniowania reguł sortowania danych.");
                }

                orderByClausule.Append("ORDER BY [ID]");
                orderByClausule.AppendLine();
            }

            // PageSize defaults to 100. Example: page 3, size 20 gives offset 40 and fetch 20;
            // page 1 always gives offset 0.
            var pageOffset = (pageNumber - 1) * (pageSize ?? 100);

            orderByClausule.AppendFormat(@"OFFSET @rowsOffset ROWS", pageOffset);
            orderByClausule.AppendLine();
            orderByClausule.AppendFormat(@"FETCH NEXT @rowsCount ROWS ONLY", pageOffset);

            // These go only to the full-query list, after all filter parameters.
            _sqlWhereParameters.Add(new SqlParameter("@rowsOffset", pageOffset));
            _sqlWhereParameters.Add(new SqlParameter("@rowsCount", pageSize ?? 100));

            return orderByClausule;
        }

        private string GetSafeColumnName(string columnName)
        {
            return GetSafeColumnName(new StringBuilder(columnName));
        }

        /// <summary>
        /// Wraps a name in brackets unless it already starts or ends with them: "Name" becomes
        /// "[Name]", and "[Name]" stays unchanged. It edits the given builder in place.
        /// </summary>
        private string GetSafeColumnName(StringBuilder columnName)
        {
            if (columnName.Length == 0)
            {
                throw new ArgumentNullException(nameof(columnName));
            }

            if (columnName[0] != '[')
            {
                columnName.Insert(0, '[');
            }

            if (columnName[columnName.Length - 1] != ']')
            {
                columnName.Insert(columnName.Length, ']');
            }

            return columnName.ToString();
        }

        /// <summary>
        /// Entries without a column name, such as nested groups, are skipped. The others must match
        /// a base column or a custom field symbol.
        /// </summary>
        private bool CheckAllowedCollumnsName(IEnumerable<ColumnFilterCriteriaModel> columnFilters)
        {
            var columnNames = columnFilters.Where(x => !string.IsNullOrEmpty(x.ColumnName)).Select(x => x.ColumnName);
            var allowedColumns = _cardIndexService.GetColumnName(_cardIndexMetadataModel);
            allowedColumns.AddRange(_customFields?.Select(x => x.Symbol) ?? Enumerable.Empty<string>());

            return columnNames.All(x => allowedColumns.Contains(x));
        }

        /// <summary>
        /// Each custom field is read from its physical column and exposed under its symbol, e.g.
        /// PCX.[col] [Symbol].
        /// </summary>
        private string GetCustomFileldsSql(IList<CardIndexCustomFieldsDefinitionModel> customFields)
        {
            if (customFields is null || !customFields.Any()) { return string.Empty; }
            return ", " + string.Join(", ", customFields.Select(x => "PCX.[" + x.ColumnName + "] [" + x.Symbol + "]"));
        }

        /// <summary>
        /// Normalises the filter value to a string and writes it back into item.Value, so later
        /// reads see the same text. It returns null for a null value.
        /// </summary>
        private object CheckOperatorValue(ColumnFilterCriteriaModel item)
        {
            if (item?.Value == null)
            {
                return null;
            }

            string value = item.Value.ToString();
            // The empty check comes before trimming, so "   " continues and becomes "".
            if (value.Length == 0) { return string.Empty; }

            value = value.Trim();

            if (item.Operator == OperatorValueEnum.StartsWith
                || item.Operator == OperatorValueEnum.EndsWith
                || item.Operator == OperatorValueEnum.Contains)
            {
                // Existing % signs at both ends are stripped before the wildcard is added. This
                // makes the call repeatable: " %abc% " with Contains gives "%abc%", and a second
                // call returns "%abc%" again. The builder relies on this because it calls the
                // method once per parameter copy.
                value = value.Trim('%');
                switch (item.Operator)
                {
                    case OperatorValueEnum.StartsWith:
                        value += "%";
                        break;
                    case OperatorValueEnum.EndsWith:
                        value = "%" + value;
                        break;
                    case OperatorValueEnum.Contains:
                        value = "%" + value + "%";
                        break;
                    default: break;
                }
            }

            item.Value = value;
            return item.Value;
        }

        /// <summary>
        /// Validates the column names at this level, then turns each filter into a simple condition
        /// or a parenthesised nested group. It joins the results with the group's global operator.
        /// depth increases by one per nesting level and becomes part of the parameter names.
        /// </summary>
        private string PrepareGroupOfConditionsQueryPart(DynamicFilterCriteriaModel filterGroup, int depth = 0)
        {
            var conditionsQueryParts = new List<string>();

            // nakładamy filtr, który sprawdzi, czy wszystkie nazwy kolumn, po których filtrujemy są na liście dopuszczalnych
            if (!CheckAllowedCollumnsName(filterGroup.Filters))
            {
                // The error lists only base columns, even though custom field symbols are also
                // accepted.
                throw new IndexOutOfRangeException(
                    ErrorMessages.FilterInvalidColumn(string.Join(", ", _cardIndexService.GetColumnName(_cardIndexMetadataModel))));
            }

            foreach (var (filter, i) in filterGroup.Filters.Select((filter, i) => (filter, i)))
            {
                string conditionQueryPart;

                // A Filter entry's Value must be a DynamicFilterCriteriaModel. The recursive call
                // validates that group's own column names.
                if (filter.Operator == OperatorValueEnum.Filter)
                {
                    conditionQueryPart = "("
                        + PrepareGroupOfConditionsQueryPart((DynamicFilterCriteriaModel)filter.Value, depth + 1)
                        + ")";
                }
                else
                {
                    conditionQueryPart = PrepareSimpleConditionQueryPart(filter, depth, i);
                }

                conditionsQueryParts.Add(conditionQueryPart);
            }

            return string.Join(" " + filterGroup.GlobalOperator.GetDescription() + " ", conditionsQueryParts);
        }

        /// <summary>
        /// Resolves the physical column and its CLR type, and handles null or empty values with
        /// literal SQL. Any other value becomes one named parameter, added as a separate object to
        /// each list.
        /// </summary>
        private string PrepareSimpleConditionQueryPart(ColumnFilterCriteriaModel columnFilter, int depth, int index)
        {
            if (columnFilter.Value is DynamicFilterCriteriaModel)
            {
                throw new InvalidCastException("Nieoczekiwana dynamiczna grupa w filtrze prostym.");
            }

            // A filter may name a custom field by symbol. SingleOrDefault throws if two custom
            // fields share that symbol.
            var filterColumn = _customFields?.SingleOrDefault(x => x.Symbol == columnFilter.ColumnName);
            var filterColumnName = filterColumn != null ? filterColumn.ColumnName : columnFilter.ColumnName;

            // typ danych dla parametru
            var clrType = Type.GetType(filterColumn?.Type ?? _columnAndFieldType.SingleOrDefault(x => x.ColumnName == filterColumnName).FieldType);
            // A type name that Type.GetType cannot resolve gives null, so the parameter type is
            // inferred from the value.
            var sqlType = GetSqlDbType(clrType);

            // filtry akceptujące puste wartości
            var condition = BuildNullOrEmptyValueCondition(columnFilter, filterColumnName, sqlType);
            // The null/empty path adds no parameter, so it leaves the Count-based numbering
            // unchanged.
            if (condition != null) { return condition; }


            // właściwa nazwa parametru i dwa parametry
            var parameterName = $"@{filterColumnName}_{depth}_{_sqlWhereParameters.Count}";
            // Name is column_depth_count. Example: the first filter, on Name at depth 0, gives
            // @Name_0_0, and a nested Age filter after it gives @Age_1_1. Count grows with every
            // parameter, so names stay unique across groups.
            var parameter = CreateFilterSqlParameter(parameterName, sqlType, columnFilter);
            // A separate SqlParameter is needed because one SqlParameter object cannot belong to
            // two command parameter collections.
            var countingParameter = CreateFilterSqlParameter(parameterName, sqlType, columnFilter);

            // zbieramy parametry i zwracamy wyrażenie
            _sqlWhereParameters.Add(parameter);
            _sqlCountingParameters.Add(countingParameter);

            return filterColumnName + " " + columnFilter.Operator.GetDescription() + " " + parameterName;
        }

        /// <summary>
        /// Returns null when the value is a non-null, non-empty value. Otherwise it returns literal
        /// SQL or throws. LIKE-style operators always throw here, with a type-specific message for
        /// types in _likeBlockedTypes.
        /// </summary>
        private string BuildNullOrEmptyValueCondition(ColumnFilterCriteriaModel columnFilter, string filterColumnName, SqlDbType? sqlType)
        {
            static bool IsLikeOperator(OperatorValueEnum op) =>
            op == OperatorValueEnum.StartsWith ||
            op == OperatorValueEnum.EndsWith ||
            op == OperatorValueEnum.Contains;

            if (columnFilter is null) { throw new ArgumentNullException(nameof(columnFilter)); }

            // wartość NULL lub pusty tekst
            bool isNull = columnFilter.Value is null;
            bool isEmptyString = columnFilter.Value is string s && s.Length == 0;
            if (!isNull && !isEmptyString) { return null; }

            if (IsLikeOperator(columnFilter.Operator) &&
                sqlType.HasValue && _likeBlockedTypes.Contains(sqlType.Value))
            {
                var typeText = sqlType.HasValue ? sqlType.Value.ToString() : "NieznanyTyp";
                throw new ArgumentOutOfRangeException("Operator",
                    $"Operator LIKE nie jest dozwolony dla kolumny typu '{typeText}' ({filterColumnName}).");
            }

            var kind = isNull ? "wartości NULL" : "pustego ciągu";

            if (IsLikeOperator(columnFilter.Operator))
            {
                throw new ArgumentOutOfRangeException($"Operator LIKE nie może mieć {kind}.");
            }

            // obsługiwane operatory
            switch (columnFilter.Operator)
            {
                // Only Equal and NotEqual accept null or empty values. Example: Equal with null on
                // Email gives "Email IS NULL ".
                case OperatorValueEnum.Equal:
                    return isNull ? $"{filterColumnName} IS NULL " : $"{filterColumnName} = ''";
                case OperatorValueEnum.NotEqual:
                    return isNull ? $"{filterColumnName} IS NOT NULL " : $"{filterColumnName} <> ''";
                default: throw new ArgumentOutOfRangeException($"Nieobsługiwany operator dla {kind}.");
            }
        }

        /// <summary>
        /// Maps a null value to DBNull.Value. It uses an explicit SqlDbType when one is known and
        /// otherwise lets SqlParameter infer the type from the value.
        /// </summary>
        private SqlParameter CreateFilterSqlParameter(string parameterName, SqlDbType? sqlType, ColumnFilterCriteriaModel columnFilter)
        {
            object criteriaValue = CheckOperatorValue(columnFilter) ?? DBNull.Value;
            return sqlType == null
              ? new SqlParameter(parameterName, criteriaValue)
              : new SqlParameter(parameterName, sqlType.Value) { Value = criteriaValue };
        }

        /// <summary>
        /// Nullable wrappers are unwrapped first, so int? maps like int. Types without a mapping
        /// return null, and the parameter type is then inferred.
        /// </summary>
        private static SqlDbType? GetSqlDbType(Type? clrType)
        {
            if (clrType is null) { return null; }

            var t = Nullable.GetUnderlyingType(clrType) ?? clrType;

            if (t == typeof(Guid)) { return SqlDbType.UniqueIdentifier; }
            if (t == typeof(byte[])) { return SqlDbType.VarBinary; }

            return Type.GetTypeCode(t) switch
            {
                TypeCode.String => SqlDbType.NVarChar,
                TypeCode.Int32 => SqlDbType.Int,
                TypeCode.Int64 => SqlDbType.BigInt,
                TypeCode.Int16 => SqlDbType.SmallInt,
                TypeCode.Byte => SqlDbType.TinyInt,
                TypeCode.Boolean => SqlDbType.Bit,
                TypeCode.Decimal => SqlDbType.Decimal,
                TypeCode.Double => SqlDbType.Float,
                TypeCode.Single => SqlDbType.Real,
                TypeCode.DateTime => SqlDbType.DateTime, // bez strefy
                _ => null
            };
        }

        /// <summary>
        /// Clears everything one Build sets, especially _whereClause. Otherwise ??= would reuse a
        /// previous call's WHERE, with parameter names that no longer exist in the cleared lists.
        /// </summary>
        private void ResetState()
        {
            _sqlCountingParameters.Clear();
            _sqlWhereParameters.Clear();
            _whereClause = null;
            _fullSql = null;
            _countingSql = null;
            _cardIndexName = null;
            _tableName = null;
            _schema = null;
            _columnAndFieldType = null;
            _customFields = null;
            _cardIndexMetadataModel = null;
        }

        /// <summary>
        /// Clears only the lists and generated SQL. The instance holds no other resource to
        /// release.
        /// </summary>
        public void Dispose()
        {
            _sqlCountingParameters.Clear();
            _sqlWhereParameters.Clear();
            _whereClause = null;
            _fullSql = null;
            _countingSql = null;
        }
    }
}
