/*
 * Reads and updates product data in SQL Server through stored procedures whose names are built
 * from ClassDefinition's schema and table name, so "_RetrieveAll" becomes Schema + ".essp_" +
 * TableName + "_RetrieveAll". Most reads pass a parameter list to the inherited GetList or
 * GetObject helpers, which map result rows to models. The dimension variants fetch a DataSet
 * themselves and map each row with CreateAndLoad followed by SetDataRow. The id-list overloads
 * send one text batch that fills the session temp table #WebAPIOidTable before executing a
 * procedure. UpdateDimensions stores a Serializable transaction on the injected connection
 * container, runs UpdateDimension for each item, and clears the container's Transaction when it
 * finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Products.Models;
using Unity;

namespace PrilaDex.WebAPI.Module.Products.DataAdapters
{
    /// <summary>
    /// Read-only adapter keyed to ProductModel; ClassDefinition, SQLHelper, UnityContainer,
    /// GetList, GetObject and CreateAndLoad are not declared here and come from
    /// BaseReadOnlyDataAdapter.
    /// </summary>
    public class ProductDataAdapter : BaseReadOnlyDataAdapter<ProductModel>
    {
        /// <summary>
        /// Supplies the connection that UpdateDimensions begins its transaction on, and the
        /// Transaction slot it sets and later clears; it is the only member here that uses it.
        /// </summary>
        private IConnectionContainer connectionContainer;
        /// <summary>
        /// Used only by UpdateDimensions, to record an exception before rolling back.
        /// </summary>
        private readonly ILogService logService;
        /// <summary>
        /// unityContainer and sqlHelper go to the base class; the remaining two dependencies are
        /// kept for the transactional dimension update.
        /// </summary>
        public ProductDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper, IConnectionContainer connectionContainer, ILogService logService)
            :base(unityContainer, sqlHelper)
        {
            this.connectionContainer = connectionContainer;
            this.logService = logService;
        }

        /// <summary>
        /// Passes an empty parameter list because this GetList overload takes a procedure name
        /// together with its parameters.
        /// </summary>
        public List<ProductListElementModel> GetListElems()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAll";
            return GetList<ProductListElementModel>(procedureName, parameters);
        }
        /// <summary>
        /// Only dateFrom is sent, typed as SQL DateTime; the procedure decides which rows count as
        /// changed since that moment.
        /// </summary>
        public List<ProductIncrementalListElementModel> GetIncrementalSyncListElems(DateTime dateFrom)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@DateFrom", SqlDbType.DateTime) { Value = dateFrom });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveIncrementalSync";
            return GetList<ProductIncrementalListElementModel>(procedureName, parameters);
        }


        public List<ProductListElementWithSalePricesModel> GetListElemsWithSalePrices()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllWithSalePrices";
            return GetList<ProductListElementWithSalePricesModel>(procedureName, parameters);
        }

        /// <summary>
        /// Bypasses GetList so that each model also receives its raw DataRow through SetDataRow.
        /// The result table is named "A" when the DataSet is filled and is read back by that same
        /// name.
        /// </summary>
        public List<ProductListElementWithDimensionsModel> GetListElemsWithDimensions()
        {

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllWithDimensions";

            DataSet dsResult = SQLHelper.GetDataSet(procedureName, "A");

            // A null DataSet makes the whole chain null, so the method returns null rather than an
            // empty list, and callers must check for it.
            if (dsResult?.Tables["A"].Rows == null)
                return null;

            List<ProductListElementWithDimensionsModel> resultList = new List<ProductListElementWithDimensionsModel>();
            foreach (DataRow dataRow in dsResult.Tables["A"].Rows)
            {
                // The value returned by SetDataRow is what gets stored, so that call must return
                // the loaded model for the list to be filled.
                ProductListElementWithDimensionsModel model = CreateAndLoad<ProductListElementWithDimensionsModel>(dataRow).SetDataRow(dataRow);
                resultList.Add(model);
            }
            return resultList;
        }

        public List<DimensionClassificationColumnNameModel> GetDimensionClassificationColumnNames()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveClassificationColumnNames";
            return GetList<DimensionClassificationColumnNameModel>(procedureName, parameters);
        }


        /// <summary>
        /// Builds a single T-SQL batch instead of passing parameters. It first clears or creates
        /// the temp table, then adds one INSERT per distinct id and ends with the exec, so the
        /// procedure reads its ids from #WebAPIOidTable. With idList [5, 3, 5] the batch holds two
        /// INSERTs, for 5 and 3. An empty list adds no INSERTs, and the procedure runs against an
        /// empty table.
        /// </summary>
        public List<ProductListElementModel> GetListElems(List<int> idList)
        {


            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllByOidList";

            string insCommand = string.Empty;
            // If a temp table of this name already exists on the session, it is truncated so that
            // ids left from an earlier call on the same connection are not picked up. Otherwise
            // the next line creates it.
            insCommand += "IF OBJECT_ID('tempdb..#WebAPIOidTable') IS NOT NULL TRUNCATE TABLE #WebAPIOidTable" + Environment.NewLine;
            // The PRIMARY KEY on Oid would reject a repeated id, which is why the loop below
            // iterates over Distinct().
            insCommand += "ELSE CREATE TABLE #WebAPIOidTable ([Oid] INT PRIMARY KEY);" + Environment.NewLine;

            foreach (int oidProduct in idList.Distinct())
            {
                // Each id is written as an integer literal, one statement per line.
                insCommand += string.Format("INSERT INTO #WebAPIOidTable ([Oid]) VALUES ({0});", oidProduct) + Environment.NewLine;
            }

            // The exec must come last and in the same batch, so that the procedure runs after
            // every INSERT while the temp table exists on the session.
            insCommand += string.Format("exec {0};", procedureName) + Environment.NewLine;

            // This GetList overload receives only the batch text, with no procedure parameters.
            return GetList<ProductListElementModel>(insCommand);
        }

        /// <summary>
        /// Same temp-table batch as the id-list GetListElems, but it executes the sale-prices
        /// procedure and maps rows to the sale-prices model.
        /// </summary>
        public List<ProductListElementWithSalePricesModel> GetListElemsWithSalePrices(List<int> idList)
        {


            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllWithSalePricesByOidList";

            string insCommand = string.Empty;
            insCommand += "IF OBJECT_ID('tempdb..#WebAPIOidTable') IS NOT NULL TRUNCATE TABLE #WebAPIOidTable" + Environment.NewLine;
            insCommand += "ELSE CREATE TABLE #WebAPIOidTable ([Oid] INT PRIMARY KEY);" + Environment.NewLine;

            foreach (int oidProduct in idList.Distinct())
            {
                insCommand += string.Format("INSERT INTO #WebAPIOidTable ([Oid]) VALUES ({0});", oidProduct) + Environment.NewLine;
            }

            insCommand += string.Format("exec {0};", procedureName) + Environment.NewLine;

            return GetList<ProductListElementWithSalePricesModel>(insCommand);
        }


        /// <summary>
        /// Same temp-table batch as the other id-list overloads, combined with the per-row
        /// SetDataRow mapping used by GetListElemsWithDimensions.
        /// </summary>
        public List<ProductListElementWithDimensionsModel> GetListElemsWithDimensions(List<int> idList)
        {

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllWithDimensionsByOidList";

            string insCommand = string.Empty;
            insCommand += "IF OBJECT_ID('tempdb..#WebAPIOidTable') IS NOT NULL TRUNCATE TABLE #WebAPIOidTable" + Environment.NewLine;
            insCommand += "ELSE CREATE TABLE #WebAPIOidTable ([Oid] INT PRIMARY KEY);" + Environment.NewLine;

            foreach (int oidProduct in idList.Distinct())
            {
                insCommand += string.Format("INSERT INTO #WebAPIOidTable ([Oid]) VALUES ({0});", oidProduct) + Environment.NewLine;
            }

            insCommand += string.Format("exec {0};", procedureName) + Environment.NewLine;

            // GetDataSetCommand runs the batch text rather than a procedure name, and stores its
            // result under table "A".
            DataSet dsResult = SQLHelper.GetDataSetCommand(insCommand, "A");

            // A null DataSet gives a null result, not an empty list.
            if (dsResult?.Tables["A"].Rows == null)
                return null;

            List<ProductListElementWithDimensionsModel> resultList = new List<ProductListElementWithDimensionsModel>();
            foreach (DataRow dataRow in dsResult.Tables["A"].Rows)
            {
                ProductListElementWithDimensionsModel model = CreateAndLoad<ProductListElementWithDimensionsModel>(dataRow).SetDataRow(dataRow);
                resultList.Add(model);
            }
            return resultList;
        }



        /// <summary>
        /// isStandard is sent as a SQL bit alongside the product id; how it narrows the returned
        /// dimensions is up to the procedure.
        /// </summary>
        public List<DimensionModel> GetDimensionsByProductOid(int productOid, bool isStandard)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@ProductOid", SqlDbType.Int) { Value = productOid });
            parameters.Add(new SqlParameter("@IsStandard", SqlDbType.Bit) { Value = isStandard });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveDimensionsByProductOid";
            return GetList<DimensionModel>(procedureName, parameters);
        }

        /// <summary>
        /// Writes one dimension code and value for the product and returns the procedure's integer
        /// result. UpdateDimensions treats any value above zero as success.
        /// </summary>
        public int UpdateDimension(int productOid, DimensionModel dimensionModel)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@ProductOid", SqlDbType.Int) { Value = productOid });
            parameters.Add(new SqlParameter("@DimensionCode", SqlDbType.NVarChar) { Value = dimensionModel.Code });
            parameters.Add(new SqlParameter("@DimensionValue", SqlDbType.NVarChar) { Value = dimensionModel.Value });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_UpdateDimensionByProductOid";

            return SQLHelper.ExecuteSPInt(procedureName, parameters);
        }

        /// <summary>
        /// Applies every dimension in one Serializable transaction and returns the last
        /// UpdateDimension result, or -1 on an exception. It stops at the first result that is zero
        /// or less and commits only when the final result is positive. For example, results 1 then
        /// 0 stop the loop and cause a rollback, and the method returns 0. An empty list leaves
        /// success at 0, so the empty transaction is rolled back and 0 is returned.
        /// </summary>
        public int UpdateDimensions(int productOid, List<DimensionModel> dimensionModel) {
            int success = 0;
            try {
                // SQL Server limits transaction names to 32 characters; this name has 18, so the
                // truncation below leaves it unchanged.
                string transactionName = "UpdateProductsDims";
                if (transactionName.Length > 32)
                {
                    transactionName = transactionName.Substring(0, 32);
                }
                // The new transaction is stored on the container and held by the using block at
                // the same time, so it is disposed at the end of the block. BeginTransaction
                // throws on a connection that is not open; that happens outside the inner try, so
                // the exception skips the logging catch and leaves the method after the finally
                // block runs.
                using (SqlTransaction tran = connectionContainer.Transaction = connectionContainer.Connection.BeginTransaction(IsolationLevel.Serializable, transactionName))
                {
                    try
                    {
                        foreach (var model in dimensionModel)
                        {
                            // success is overwritten on every pass, so after the loop it holds the
                            // result of the last update that ran.
                            success = UpdateDimension(productOid, model);
                            if (success <= 0)
                            {
                                break;
                            }
                        }
                        // Commit or rollback is decided from the final success value alone,
                        // because the loop has already stopped at the first non-positive result.
                        if (success > 0)
                        {
                            connectionContainer.Transaction?.Commit();
                        }
                        else
                        {
                            connectionContainer.Transaction?.Rollback();
                        }
                    }
                    catch (Exception e) {
                        // -1 lets callers tell an exception apart from a zero or negative value
                        // returned by the procedure.
                        success = -1;
                        logService.Error(e);
                        connectionContainer.Transaction?.Rollback();
                    }
                    
                }
                
            }
            finally
            {
                if (connectionContainer!=null)
                {
                    // Clearing the slot in finally means later operations on the container do not
                    // see a transaction that has already been committed, rolled back or disposed.
                    connectionContainer.Transaction = null;
                }
            }
            return success;
            
        }
        
        /// <summary>
        /// Lookup list with no parameters, mapped by GetList.
        /// </summary>
        public List<CatalogModel> GetCatalogs()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveCatalogs";
            return GetList<CatalogModel>(procedureName, parameters);
        }

        /// <summary>
        /// Lookup list with no parameters, mapped by GetList.
        /// </summary>
        public List<MarkerModel> GetMarkers()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveMarkers";
            return GetList<MarkerModel>(procedureName, parameters);
        }

        /// <summary>
        /// Lookup list with no parameters, mapped by GetList.
        /// </summary>
        public List<KindModel> GetKinds()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveKinds";
            return GetList<KindModel>(procedureName, parameters);
        }

        /// <summary>
        /// Classifications are read first and then passed, together with the key
        /// "ProductClassification", to a DictionaryElementDataAdapter resolved from Unity. Whatever
        /// its LoadElements returns is the method's result.
        /// </summary>
        public List<DimensionClassificationModel> GetDimensionClassifications()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveClassification";
            return UnityContainer.Resolve<DictionaryElementDataAdapter>().LoadElements(GetList<DimensionClassificationModel>(procedureName, parameters), "ProductClassification");
        }

        /// <summary>
        /// Returns the Oid column of each matching row. A null DataSet or a missing table "A" gives
        /// an empty list, not null; unlike the dimension methods, the table lookup here is
        /// null-conditional too. Convert.ToInt32 throws on a DBNull Oid.
        /// </summary>
        public List<int> GetProductsOidByBarcode(string barcode)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Barcode", SqlDbType.NVarChar) { Value = barcode });

            var oidList = new List<int>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveOidByBarcode";
            // The using block disposes the DataSet once the ids have been copied out.
            using (DataSet? dataSet = SQLHelper.GetDataSet(procedureName, parameters, "A"))
                if (dataSet?.Tables["A"]?.Rows != null)
                    foreach (DataRow row in dataSet.Tables["A"].Rows)
                        oidList.Add(Convert.ToInt32(row["Oid"]));

            return oidList;
        }
        public List<int> GetProductsOidByCN(string cn)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@CN", SqlDbType.NVarChar) { Value = cn });

            var oidList = new List<int>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveOidByCN";
            using (DataSet? dataSet = SQLHelper.GetDataSet(procedureName, parameters, "A"))
                if (dataSet?.Tables["A"]?.Rows != null)
                    foreach (DataRow row in dataSet.Tables["A"].Rows)
                        oidList.Add(Convert.ToInt32(row["Oid"]));

            return oidList;
        }
        public List<int> GetProductsOidByFiscalName(string fiscalName)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@FiscalName", SqlDbType.NVarChar) { Value = fiscalName });

            var oidList = new List<int>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveOidByFiscalName";
            using (DataSet? dataSet = SQLHelper.GetDataSet(procedureName, parameters, "A"))
                if (dataSet?.Tables["A"]?.Rows != null)
                    foreach (DataRow row in dataSet.Tables["A"].Rows)
                        oidList.Add(Convert.ToInt32(row["Oid"]));

            return oidList;
        }
        public List<int> GetProductsOidByPKWiU(string pkwiu)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@PKWiU", SqlDbType.NVarChar) { Value = pkwiu });

            var oidList = new List<int>();

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveOidByPKWiU";
            using (DataSet? dataSet = SQLHelper.GetDataSet(procedureName, parameters, "A"))
                if (dataSet?.Tables["A"]?.Rows != null)
                    foreach (DataRow row in dataSet.Tables["A"].Rows)
                        oidList.Add(Convert.ToInt32(row["Oid"]));

            return oidList;
        }
       


        /// <summary>
        /// Returns a single model for the given Oid through GetObject rather than a list.
        /// </summary>
        public ProductBasicInfoModel GetBasicInfo(int oid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.Add(new SqlParameter("@Oid", SqlDbType.Int) { Value = oid });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveBasicInfo";
            return GetObject<ProductBasicInfoModel>(procedureName, parameters);
        }

        /// <summary>
        /// Returns the elements of the product with the given Oid, one model per row.
        /// </summary>
        public List<ProductSetElementModel> GetProductSetElements(int oid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.Add(new SqlParameter("@Oid", SqlDbType.Int) { Value = oid });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSetElements";
            return GetList<ProductSetElementModel>(procedureName, parameters);
        }

        /// <summary>
        /// True only when the procedure returns exactly 1; 0, 2 or any other value gives false.
        /// </summary>
        public bool CheckProductBarcodesAvailabilty()
        {
            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_CheckProductBarcodesExists";

            return SQLHelper.ExecuteSPInt(procedureName) == 1;
        }

        /// <summary>
        /// Same rule as CheckProductBarcodesAvailabilty: only a result of exactly 1 means true.
        /// </summary>
        public bool CheckProductAdditionalAvailability()
        {
            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_CheckProductAdditionalUnitsExists";

            return SQLHelper.ExecuteSPInt(procedureName) == 1;
        }

        public List<ProductBarcodeModel> GetBarcodes(int productId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@ProductOid", SqlDbType.Int) { Value = productId });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveBarcodes";
            return GetList<ProductBarcodeModel>(procedureName, parameters);
        }

        public void UpdateBarcodes(ProductBarcodeModel productBarcode)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@ProductOid", SqlDbType.Int) { Value = productBarcode.Oid });
            parameters.Add(new SqlParameter("@UnitGuid", SqlDbType.UniqueIdentifier) { Value = productBarcode.UnitGuid });
            parameters.Add(new SqlParameter("@BarCode", SqlDbType.NVarChar) { Value = productBarcode.Barcode ?? string.Empty });
            parameters.Add(new SqlParameter("@SendToKSeF", SqlDbType.Bit) { Value = productBarcode.SendToKSeF ?? false });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_InsertOrUpdateBarcode";
            SQLHelper.ExecuteSP(procedureName, parameters);
        }

        public List<ProductListElementModel> GetFilteredProducts(ProductCriteriaFilter filterObj)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Active", SqlDbType.Int) { Value = filterObj.Active.HasValue ? filterObj.Active.Value : DBNull.Value });

            // The comparison with "== true" makes a null Marker and a Marker without Value_From
            // both fall through to DBNull.
            parameters.Add(new SqlParameter("@Marker_From", SqlDbType.SmallInt) { Value = filterObj.Marker?.Value_From.HasValue == true ? filterObj.Marker.Value_From.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@Marker_To", SqlDbType.SmallInt) { Value = filterObj.Marker?.Value_To.HasValue == true ? filterObj.Marker.Value_To.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@Marker_Mode", SqlDbType.SmallInt) { Value = filterObj.Marker?.Mode.HasValue == true ? filterObj.Marker.Mode.Value : DBNull.Value });

            // The cast to object lets ?? choose between a string and DBNull.Value; a null
            // FiscalName or a null Value both produce DBNull.
            parameters.Add(new SqlParameter("@FiscalName", SqlDbType.NVarChar) { Value = (object)filterObj.FiscalName?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Fiscal_Mode", SqlDbType.Int) { Value = filterObj.FiscalName?.Mode.HasValue == true ? filterObj.FiscalName.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@CN", SqlDbType.NVarChar) { Value = (object)filterObj.CN?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@CN_Mode", SqlDbType.Int) { Value = filterObj.CN?.Mode.HasValue == true ?filterObj.CN.Mode.Value : DBNull.Value});

            parameters.Add(new SqlParameter("@Barcode", SqlDbType.NVarChar) { Value = (object)filterObj.Barcode?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Barcode_Mode", SqlDbType.Int) { Value = filterObj.Barcode?.Mode.HasValue == true ? filterObj.Barcode.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar) { Value = (object)filterObj.Name?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Name_Mode", SqlDbType.Int) { Value = filterObj.Name?.Mode.HasValue == true ? filterObj.Name.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar) { Value = (object)filterObj.Code?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Code_Mode", SqlDbType.Int) { Value = filterObj.Code?.Mode.HasValue == true ? filterObj.Code.Mode.Value : DBNull.Value });

            // Type, CatalogId and KindId are nullable values on the filter itself, so only
            // HasValue is checked for them.
            parameters.Add(new SqlParameter("@Type", SqlDbType.Int) { Value = filterObj.Type.HasValue ? filterObj.Type.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@CatalogOid", SqlDbType.Int) { Value = filterObj.CatalogId.HasValue ? filterObj.CatalogId.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@KindOid", SqlDbType.Int) { Value = filterObj.KindId.HasValue ? filterObj.KindId.Value : DBNull.Value });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_FilterByCriteria";

            return GetList<ProductListElementModel>(procedureName, parameters);
        }

        /// <summary>
        /// Sends the page number, the page size and the sort choice to the procedure, which does
        /// the paging and ordering. The enum value is sent under SqlDbType.Int, so it travels as
        /// its integer value.
        /// </summary>
        public List<ProductListElementModel> GetPagedDocument(int page, int limitPerPage, enumOrderByType orderByType)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Page", SqlDbType.Int) { Value = page});
            parameters.Add(new SqlParameter("@Limit", SqlDbType.Int) { Value = limitPerPage});
            parameters.Add(new SqlParameter("@OrderBy", SqlDbType.Int) { Value = orderByType});

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePagedDocument";

            return GetList<ProductListElementModel>(procedureName, parameters);
        }

        /// <summary>
        /// Same paging parameters as GetPagedDocument, mapped to the sale-prices model.
        /// </summary>
        public List<ProductListElementWithSalePricesModel> GetPagedDocumentWithSalePrices(int page, int limitPerPage, enumOrderByType orderByType)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Page", SqlDbType.Int) { Value = page});
            parameters.Add(new SqlParameter("@Limit", SqlDbType.Int) { Value = limitPerPage});
            parameters.Add(new SqlParameter("@OrderBy", SqlDbType.Int) { Value = orderByType});

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePagedDocumentWithSalePrices";

            return GetList<ProductListElementWithSalePricesModel>(procedureName, parameters);
        }


        /// <summary>
        /// Same paging parameters, but rows are mapped by hand so that each model also receives its
        /// DataRow.
        /// </summary>
        public List<ProductListElementWithDimensionsModel> GetPagedDocumentWithDimensions(int page, int limitPerPage, enumOrderByType orderByType)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Page", SqlDbType.Int) { Value = page});
            parameters.Add(new SqlParameter("@Limit", SqlDbType.Int) { Value = limitPerPage});
            parameters.Add(new SqlParameter("@OrderBy", SqlDbType.Int) { Value = orderByType});


            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePagedDocumentWithDimensions";

            // This GetDataSet overload takes the parameter list as well; the result is read back
            // as table "A".
            DataSet dsResult = SQLHelper.GetDataSet(procedureName, parameters, "A");

            // A null DataSet gives null, not an empty list.
            if (dsResult?.Tables["A"].Rows == null)
                return null;

            List<ProductListElementWithDimensionsModel> resultList = new List<ProductListElementWithDimensionsModel>();
            foreach (DataRow dataRow in dsResult.Tables["A"].Rows)
            {
                ProductListElementWithDimensionsModel model = CreateAndLoad<ProductListElementWithDimensionsModel>(dataRow).SetDataRow(dataRow);
                resultList.Add(model);
            }
            return resultList;
        }


        /// <summary>
        /// Builds the same parameter set as GetFilteredProducts and differs only in the procedure
        /// suffix and the result model.
        /// </summary>
        public List<ProductListElementWithSalePricesModel> GetFilteredProductsWithSalePrices(ProductCriteriaFilter filterObj)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Active", SqlDbType.Int) { Value = filterObj.Active.HasValue ? filterObj.Active.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Marker_From", SqlDbType.SmallInt) { Value = filterObj.Marker?.Value_From.HasValue == true ? filterObj.Marker.Value_From.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@Marker_To", SqlDbType.SmallInt) { Value = filterObj.Marker?.Value_To.HasValue == true ? filterObj.Marker.Value_To.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@Marker_Mode", SqlDbType.SmallInt) { Value = filterObj.Marker?.Mode.HasValue == true ? filterObj.Marker.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@FiscalName", SqlDbType.NVarChar) { Value = (object)filterObj.FiscalName?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Fiscal_Mode", SqlDbType.Int) { Value = filterObj.FiscalName?.Mode.HasValue == true ? filterObj.FiscalName.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@CN", SqlDbType.NVarChar) { Value = (object)filterObj.CN?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@CN_Mode", SqlDbType.Int) { Value = filterObj.CN?.Mode.HasValue == true ? filterObj.CN.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Barcode", SqlDbType.NVarChar) { Value = (object)filterObj.Barcode?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Barcode_Mode", SqlDbType.Int) { Value = filterObj.Barcode?.Mode.HasValue == true ? filterObj.Barcode.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar) { Value = (object)filterObj.Name?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Name_Mode", SqlDbType.Int) { Value = filterObj.Name?.Mode.HasValue == true ? filterObj.Name.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar) { Value = (object)filterObj.Code?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Code_Mode", SqlDbType.Int) { Value = filterObj.Code?.Mode.HasValue == true ? filterObj.Code.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Type", SqlDbType.Int) { Value = filterObj.Type.HasValue ? filterObj.Type.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@CatalogOid", SqlDbType.Int) { Value = filterObj.CatalogId.HasValue ? filterObj.CatalogId.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@KindOid", SqlDbType.Int) { Value = filterObj.KindId.HasValue ? filterObj.KindId.Value : DBNull.Value });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_FilterByCriteriaWithSalePrices";

            return GetList<ProductListElementWithSalePricesModel>(procedureName, parameters);
        }


        /// <summary>
        /// Same parameters as GetFilteredProducts, but the rows are mapped by hand with SetDataRow,
        /// like the other dimension methods.
        /// </summary>
        public List<ProductListElementWithDimensionsModel> GetFilteredProductsWithDimensions(ProductCriteriaFilter filterObj)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Active", SqlDbType.Int) { Value = filterObj.Active.HasValue ? filterObj.Active.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Marker_From", SqlDbType.SmallInt) { Value = filterObj.Marker?.Value_From.HasValue == true ? filterObj.Marker.Value_From.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@Marker_To", SqlDbType.SmallInt) { Value = filterObj.Marker?.Value_To.HasValue == true ? filterObj.Marker.Value_To.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@Marker_Mode", SqlDbType.SmallInt) { Value = filterObj.Marker?.Mode.HasValue == true ? filterObj.Marker.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@FiscalName", SqlDbType.NVarChar) { Value = (object)filterObj.FiscalName?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Fiscal_Mode", SqlDbType.Int) { Value = filterObj.FiscalName?.Mode.HasValue == true ? filterObj.FiscalName.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@CN", SqlDbType.NVarChar) { Value = (object)filterObj.CN?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@CN_Mode", SqlDbType.Int) { Value = filterObj.CN?.Mode.HasValue == true ? filterObj.CN.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Barcode", SqlDbType.NVarChar) { Value = (object)filterObj.Barcode?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Barcode_Mode", SqlDbType.Int) { Value = filterObj.Barcode?.Mode.HasValue == true ? filterObj.Barcode.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar) { Value = (object)filterObj.Name?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Name_Mode", SqlDbType.Int) { Value = filterObj.Name?.Mode.HasValue == true ? filterObj.Name.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar) { Value = (object)filterObj.Code?.Value ?? DBNull.Value });
            parameters.Add(new SqlParameter("@Code_Mode", SqlDbType.Int) { Value = filterObj.Code?.Mode.HasValue == true ? filterObj.Code.Mode.Value : DBNull.Value });

            parameters.Add(new SqlParameter("@Type", SqlDbType.Int) { Value = filterObj.Type.HasValue ? filterObj.Type.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@CatalogOid", SqlDbType.Int) { Value = filterObj.CatalogId.HasValue ? filterObj.CatalogId.Value : DBNull.Value });
            parameters.Add(new SqlParameter("@KindOid", SqlDbType.Int) { Value = filterObj.KindId.HasValue ? filterObj.KindId.Value : DBNull.Value });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_FilterByCriteriaWithDimensions";


            DataSet dsResult = SQLHelper.GetDataSet(procedureName, parameters, "A");

            // A null DataSet gives null here as well, unlike the Oid lookups, which return an
            // empty list.
            if (dsResult?.Tables["A"].Rows == null)
                return null;

            List<ProductListElementWithDimensionsModel> resultList = new List<ProductListElementWithDimensionsModel>();
            foreach (DataRow dataRow in dsResult.Tables["A"].Rows)
            {
                ProductListElementWithDimensionsModel model = CreateAndLoad<ProductListElementWithDimensionsModel>(dataRow).SetDataRow(dataRow);
                resultList.Add(model);
            }
            return resultList;

        }

        /// <summary>
        /// Returns the procedure's integer result directly; no parameters are sent.
        /// </summary>
        public int GetProductsCount()
        {
            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveOrdersCount";

            return SQLHelper.ExecuteSPInt(procedureName);
        }

        /// <summary>
        /// Integer result from the procedure, with no parameters sent.
        /// </summary>
        public int GetProductsWithSalePricesCount()
        {
            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveOrdersWithSalePricesCount";

            return SQLHelper.ExecuteSPInt(procedureName);
        }

        /// <summary>
        /// Integer result from the procedure, with no parameters sent.
        /// </summary>
        public int GetProductsWithDimensionsCount()
        {
            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveOrdersWithDimensionsCount";

            return SQLHelper.ExecuteSPInt(procedureName);
        }
        
        public List<ProductLogisticFieldModel> GetLogisticFields(int productId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@ProductOid", SqlDbType.Int) { Value = productId });

            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveLogisticFields";
            return GetList<ProductLogisticFieldModel>(procedureName, parameters);
        }
    }


}
