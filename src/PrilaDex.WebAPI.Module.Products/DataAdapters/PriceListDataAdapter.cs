/*
 * Reads price lists and the data attached to them through SQL Server stored procedures. Each
 * procedure name is built from the schema, then ".essp_", the table name and an operation suffix,
 * all taken from the ClassDefinition exposed by the base read-only adapter. Each method packs its
 * arguments into typed SqlParameters and passes them, with that name, to the SQLHelper. Existence
 * checks return the integer from ExecuteSPInt unchanged, and list queries go through the base
 * GetList, which yields the requested model type. The parameterless GetList is blocked, so the
 * full list comes from GetListElems.
 */
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Products.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Unity;

namespace PrilaDex.WebAPI.Module.Products.DataAdapters
{
    public class PriceListDataAdapter : BaseReadOnlyDataAdapter<PriceListModel>
    {
        /// <summary>
        /// Passes the container and SQL helper straight to the base adapter, which supplies the
        /// SQLHelper and ClassDefinition used by every method below.
        /// </summary>
        public PriceListDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

        /// <summary>
        /// Throws NotSupportedException on every call; GetListElems returns the full list as
        /// PriceListListElementModel instead.
        /// </summary>
        public override List<PriceListModel> GetList()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks by numeric id through the _IsExistByOid procedure and returns whatever integer it
        /// yields; what that value means is left to the procedure.
        /// </summary>
        public int IsPriceListExist(int priceListOid)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>
            {
                new SqlParameter("@PriceListOid", SqlDbType.Int) { Value = priceListOid }
            };

            string storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_IsExistByOid";
            return SQLHelper.ExecuteSPInt(storedProcedureName, commandParameters);
        }

        /// <summary>
        /// Overload that checks by code through _IsExistByCode; the parameter is NVarChar with size
        /// 40, so SqlClient sends at most 40 characters of a longer code.
        /// </summary>
        public int IsPriceListExist(string priceListCode)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>
            {
                new SqlParameter("@PriceListCode", SqlDbType.NVarChar, 40) { Value = priceListCode }
            };

            string storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_IsExistByCode";
            return SQLHelper.ExecuteSPInt(storedProcedureName, commandParameters);
        }

        /// <summary>
        /// Contractors and contractor kinds share PriceListSubjectModel, while products and product
        /// kinds share PriceListDetailsModel; these four methods differ only in procedure suffix
        /// and result type.
        /// </summary>
        public List<PriceListSubjectModel> GetPriceListContractorDetails(int priceListOid)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>
            {
                new SqlParameter("@PriceListOid", SqlDbType.Int) { Value = priceListOid }
            };

            string storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveContractorDetailsByPriceListOid";
            return base.GetList<PriceListSubjectModel>(storedProcedureName, commandParameters);
        }

        public List<PriceListDetailsModel> GetPriceListProductDetails(int priceListOid)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>
            {
                new SqlParameter("@PriceListOid", SqlDbType.Int) { Value = priceListOid }
            };

            string storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveProductDetailsByPriceListOid";
            return base.GetList<PriceListDetailsModel>(storedProcedureName, commandParameters);
        }

        public List<PriceListSubjectModel> GetPriceListContractorKindDetails(int priceListOid)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>
            {
                new SqlParameter("@PriceListOid", SqlDbType.Int) { Value = priceListOid }
            };

            string storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveContractorKindDetailsByPriceListOid";
            return base.GetList<PriceListSubjectModel>(storedProcedureName, commandParameters);
        }

        public List<PriceListDetailsModel> GetPriceListProductKindDetails(int priceListOid)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>
            {
                new SqlParameter("@PriceListOid", SqlDbType.Int) { Value = priceListOid }
            };

            string storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveProductKindDetailsByPriceListOid";
            return base.GetList<PriceListDetailsModel>(storedProcedureName, commandParameters);
        }

        /// <summary>
        /// Sends an empty parameter list, so the _RetrieveAll procedure receives no arguments.
        /// </summary>
        public List<PriceListListElementModel> GetListElems()
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>() { };

            string _SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAll";
            return base.GetList<PriceListListElementModel>(_SPName, commandParameters);
        }

        /// <summary>
        /// Passes dateFrom as SqlDbType.DateTime, whose range and precision are narrower than .NET
        /// DateTime, so DateTime.MinValue cannot be sent and fractions of a second are rounded.
        /// </summary>
        public List<PriceListIncrementalListElementModel> GetIncrementalSyncListElems(DateTime dateFrom)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>() {
                new SqlParameter("@DateFrom", SqlDbType.DateTime) { Value = dateFrom },
            };

            string _SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveIncrementalSync";
            return base.GetList<PriceListIncrementalListElementModel>(_SPName, commandParameters);
        }
    }
}
