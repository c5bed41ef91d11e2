/*
 * Read-only lookup of a single translation through the dbo.essp_WS_RepX_RetrieveTranslations
 * stored procedure, built on the PrilaDex DAL read-only adapter.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;

using Lorvomex.WebAPI.Module.RepX.Models;

using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Repositories;

public class TranslationRepository : BaseReadOnlyDataAdapter, ITranslationRepository
{
    /// <summary>
    /// Both dependencies are handed straight to the base adapter, which runs the query.
    /// </summary>
    public TranslationRepository(IUnityContainer unityContainer, ISQLHelper sqlHelper)
        : base(unityContainer, sqlHelper)
    {
    }

    public TranslationModel Retrieve(string text, string localization)
    {
        // Both parameters are NVarChar with no explicit size, and text and localization are passed
        // as given.
        List<SqlParameter> parameters = new List<SqlParameter>()
        {
            new("OriginalValue", SqlDbType.NVarChar) { Value = text },
            new("Localization", SqlDbType.NVarChar) { Value = localization }
        };

        // The base adapter's GetObject runs the procedure and builds the TranslationModel from its
        // result.
        return GetObject<TranslationModel>("dbo.essp_WS_RepX_RetrieveTranslations", parameters);
    }
}
