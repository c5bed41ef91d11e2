/*
 * Loads dictionary elements for the dimensions of one classification table and writes them into
 * the Elements map of the given DimensionClassificationModel list, matching rows to
 * classifications by dimension code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models;
using Unity;

namespace PrilaDex.WebAPI.Module.Common.DataAdapters
{
    /// <summary>
    /// Elementy słowników powiązanych z wymiarami tabeli klasyfikacji programu Handel.
    /// </summary>
    public class DictionaryElementDataAdapter : BaseReadOnlyDataAdapter
    {
        /// <summary>
        /// string.Format fills {0} with the table name; a null TableNamePrefix counts as empty, so
        /// prefix X plus table Y matches "XY", and no prefix matches "Y".
        /// </summary>
        private const string elementsSql = @"
SELECT dim.[Symbol] [Code], el.[Title] [Value], el.[Shortcut] [DictionaryValue]
FROM [SSCommon].[STClasifications] clas
JOIN [SSCommon].[STClasificationDims] clasDim ON clasDim.[ClasificationsDefId] = clas.[ClasificationsDefId]
JOIN [SSCommon].[STDimensions] dim ON dim.[Id] = clasDim.[DimensionsId]
JOIN [SSCommon].[STElements] el ON el.[ElementKindId] = dim.[ElementKindId]
WHERE ISNULL(clas.[TableNamePrefix], '') + clas.[TableName] = '{0}'";

        public DictionaryElementDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

        /// <summary>Dopisuje do definicji wymiarów elementy ich słowników (kod elementu -> wartość) z tabeli klasyfikacji <paramref name="classificationTable"/>.</summary>
        public List<DimensionClassificationModel> LoadElements(List<DimensionClassificationModel> classifications, string classificationTable)
        {
            // Each row is applied to every classification whose Code equals the row's Code,
            // ignoring case. The indexer overwrites, so a repeated DictionaryValue keeps the last
            // row, and Elements must be non-null.
            foreach (var element in GetList<DimensionModel>(string.Format(elementsSql, classificationTable)))
                foreach (var classification in classifications.Where(x => string.Equals(x.Code, element.Code, StringComparison.OrdinalIgnoreCase)))
                    classification.Elements[element.DictionaryValue] = element.Value;
            return classifications;
        }
    }
}
