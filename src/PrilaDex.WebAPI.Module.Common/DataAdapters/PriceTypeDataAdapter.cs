/*
 * Reads sale price types by calling one fixed stored procedure through the inherited GetList.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models;
using Unity;

namespace PrilaDex.WebAPI.Module.Common.DataAdapters
{
    /// <summary>
    /// Rodzaje cen zdefiniowane w programie Handel.
    /// </summary>
    public partial class PriceTypeDataAdapter : BaseReadOnlyDataAdapter
    {
        public PriceTypeDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

        public List<PriceTypeModel> GetListOfSalePriceTypes()
        {
            // The procedure name is fixed under dbo, not built from a class definition, and the
            // procedure takes no parameters, so an empty list is passed.
            return GetList<PriceTypeModel>("dbo.essp_WS_PriceTypes_RetrieveSalePriceTypes", new List<SqlParameter>());
        }
    }
}
