/*
 * Reads and updates sales documents, their positions, fiscal data, dimensions and aspects through
 * SQL Server stored procedures. Most methods build a SqlParameter list, compose the procedure name
 * from the base class's ClassDefinition schema and table name, and hand both to SQLHelper or to
 * the base GetList/GetObject helpers, which map result rows to models. Methods that take lists of
 * ids or codes instead build one T-SQL batch. That batch fills a session temp table and then
 * executes a procedure with no table argument. The three bulk dimension updates share the injected
 * connection container: each starts a serializable transaction, stores it as the container's
 * current transaction, updates item by item, commits only when every attempted update returned a
 * positive value, and clears the stored transaction afterward.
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
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.Models;
using Unity;

namespace PrilaDex.WebAPI.Module.Sales.DataAdapters
{
    /// <summary>
    /// ClassDefinition, SQLHelper, UnityContainer, GetList and GetObject all come from
    /// BaseReadOnlyDataAdapter. SaleDocumentModel is the base's generic argument, while the methods
    /// here map their results to many other model types.
    /// </summary>
    public class SaleDocumentDataAdapter : BaseReadOnlyDataAdapter<SaleDocumentModel>
    {
        #region private-variables
        /// <summary>
        /// Shared connection holder touched only by the three batch dimension updates. They open a
        /// transaction on its Connection and keep it in its Transaction property while the batch
        /// runs.
        /// </summary>
        private readonly IConnectionContainer connectionContainer;
        /// <summary>
        /// Used only to record exceptions caught inside the batch dimension updates before they
        /// roll back and return -1.
        /// </summary>
        private readonly ILogService logService;
        #endregion

        #region constructors
        /// <summary>
        /// unityContainer and sqlHelper are handed to the base class. The connection container and
        /// logger are kept for the transactional updates, and no argument is checked for null here.
        /// </summary>
        public SaleDocumentDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper,
            IConnectionContainer connectionContainer, ILogService logService) : base(unityContainer, sqlHelper)
        {
            this.connectionContainer = connectionContainer;
            this.logService = logService;
        }

        #endregion

        #region public-methods

        /// <summary>
        /// SalesDocument existence verification.
        /// </summary>
        /// <param name="documentOid">SalesDocumentOid of Sales.ElementDefinition</param>
        /// <param name="buffer">Temporary table to search</param>
        /// <returns>Returns 1 if exist otherwise 0</returns> 
        public virtual int IsSaleDocumentExist(int documentOid, bool? buffer = null)
        {
            // buffer is nullable here and defaults to null. A null Value on a SqlParameter is not
            // DBNull.Value, and ADO.NET treats such a parameter as not supplied rather than
            // sending SQL NULL. The string overload below defaults to false and always sends a
            // bit.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid},
                new SqlParameter("@Buffer", SqlDbType.Bit)
                {
                    Value = buffer
                }
            };
            // Procedure names follow one pattern: schema, a dot, essp_, the table name, then an
            // operation suffix. For schema S and table T this yields S.essp_T_IsExistByOid, so
            // renaming a procedure in the database means changing its suffix here.
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_IsExistByOid";
            // ExecuteSPInt returns the procedure's result as an int. The summary promises 1 for
            // found and 0 otherwise, which is what callers are expected to test.
            return SQLHelper.ExecuteSPInt(storedProcedureName, parameters);
        }

        /// <summary>
        /// SalesDocument existence verification.
        /// </summary>
        /// <param name="documentNumber">Document number</param>
        /// <param name="buffer">Temporary table to search</param>
        /// <returns>Returns 1 if exist otherwise 0</returns>
        public virtual int IsSaleDocumentExist(string documentNumber, bool buffer = false)
        {
            // @DocumentNumber is declared NVarChar with size 50. An input value longer than the
            // declared size is cut to 50 characters when sent, so a longer number is looked up by
            // its prefix.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentNumber", SqlDbType.NVarChar, 50) {Value = documentNumber},
                new SqlParameter("@Buffer", SqlDbType.Bit)
                {
                    Value = buffer
                }
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_IsExistByNumber";
            return SQLHelper.ExecuteSPInt(storedProcedureName, parameters);
        }

        /// <summary>
        /// Document position existence verification
        /// </summary>
        /// <param name="positionOid">Document position Oid</param>
        /// <returns>Returns 1 if exist otherwise 0</returns>
        public virtual int IsSaleDocumentPositionExist(int positionOid)
        {
            // Only the position's own Oid is sent. Unlike the document overloads there is no
            // @Buffer flag to choose where the search happens.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@Oid", SqlDbType.Int) {Value = positionOid}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_IsPositionExistByOid";
            return SQLHelper.ExecuteSPInt(storedProcedureName, parameters);
        }

        /// <summary>
        /// Gets sales document character by sales document oid
        /// </summary>
        /// <param name="documentOid">Document Oid</param>
        /// <returns>Document character (e.g. Sales.ElementDefinition.Character)</returns>
        public virtual int GetSaleDocumentCharacter(int documentOid)
        {
            // The character comes back as a bare int from ExecuteSPInt. No mapping to a named type
            // happens here, so callers work with the raw value.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveCharacterByOid";
            return SQLHelper.ExecuteSPInt(storedProcedureName, parameters);
        }
        /// <summary>
        /// Gets Document Positions By Sales Document Oid
        /// </summary>
        /// <param name="documentOid">SalesDocumentOid of Sales.ElementDefinition</param>
        /// <returns>List of SaleDocumentPositions</returns> 
        public virtual List<SaleDocumentPositionModel> GetPositionList(int documentOid)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid}
            };

            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePositionsByDocumentOid";
            // base.GetList runs the procedure with the given parameters and maps each result row
            // to a SaleDocumentPositionModel.
            return base.GetList<SaleDocumentPositionModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all Sales Orders.
        /// </summary>
        /// <returns>List of sales document list elements.</returns> 
        public List<SaleDocumentListElementModel> GetListElems()
        {
            // No parameters are sent, so the procedure alone decides which documents come back.
            var parameters = new List<SqlParameter>();

            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAll";
            return base.GetList<SaleDocumentListElementModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all Sales Orders for certain dimension in document positions.
        /// </summary>
        /// <param name="code">Dimension code.</param>
        /// <param name="value">Dimension value.</param>
        /// <returns>List of sales document list elements which contains given value for given dimension code.</returns> 
        public virtual List<SaleDocumentListElementModel> GetListElemsByDimension(string code, string value)
        {
            // Neither NVarChar parameter has a Size, so SqlClient sizes each one from the value
            // passed in. A null code or value is a CLR null and is treated as not supplied.
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@DimensionCode", SqlDbType.NVarChar) {Value = code},
                new SqlParameter("@DimensionValue", SqlDbType.NVarChar) {Value = value}
            };

            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllByDimension";
            return base.GetList<SaleDocumentListElementModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all Sales Orders within given Date Range.
        /// </summary>
        /// <param name="dateFrom">Date range from.</param>
        /// <param name="dateTo">Date range to.</param>
        /// <returns>List of sales document list elements which are within given date range.</returns> 
        public virtual List<SaleDocumentListElementModel> GetListWithinDateRange(DateTime dateFrom, DateTime dateTo)
        {
            // Both bounds are cut to .Date and sent as SqlDbType.Date, so a dateTo at 18:30
            // arrives as midnight of that same day. Whether that last day is included is decided
            // by the comparison inside the procedure.
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@DateFrom", SqlDbType.Date) {Value = dateFrom.Date},
                new SqlParameter("@DateTo", SqlDbType.Date) {Value = dateTo.Date}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllWithinDateRange";
            return base.GetList<SaleDocumentListElementModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all Sales Orders by BuyerOid within given Date Range.
        /// </summary>
        /// <param name="buyerOid">Buyer Oid.</param>
        /// <param name="dateFrom">Date range from.</param>
        /// <param name="dateTo">Date range to.</param>
        /// <returns>List of sales document list elements which are within given values range and with given buyer oid.</returns> 
        public virtual List<SaleDocumentListElementModel> GetListByBuyerOidWithinDateRange(int buyerOid,
            DateTime dateFrom, DateTime dateTo)
        {
            // Uses the same day-level truncation of both bounds as GetListWithinDateRange and adds
            // @BuyerOid as a further filter.
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@DateFrom", SqlDbType.Date) {Value = dateFrom.Date},
                new SqlParameter("@DateTo", SqlDbType.Date) {Value = dateTo.Date},
                new SqlParameter("@BuyerOid", SqlDbType.Int) {Value = buyerOid}
            };
            var storedProcedureName =
                ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllByBuyerOidWithinDateRange";
            return base.GetList<SaleDocumentListElementModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all Sales Orders by RecipientOid within given Date Range.
        /// </summary>
        /// <param name="recipientOid">Recipient Oid.</param>
        /// <param name="dateFrom">Date range from.</param>
        /// <param name="dateTo">Date range to.</param>
        /// <returns>List of sales document list elements which are within given values range and with given recipient oid.</returns> 
        public virtual List<SaleDocumentListElementModel> GetListByRecipientOidWithinDateRange(int recipientOid,
            DateTime dateFrom, DateTime dateTo)
        {
            // Mirrors the buyer variant; only the @RecipientOid filter and the procedure suffix
            // differ.
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@DateFrom", SqlDbType.Date) {Value = dateFrom.Date},
                new SqlParameter("@DateTo", SqlDbType.Date) {Value = dateTo.Date},
                new SqlParameter("@RecipientOid", SqlDbType.Int) {Value = recipientOid}
            };
            var storedProcedureName =
                ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllByRecipientOidWithinDateRange";
            return base.GetList<SaleDocumentListElementModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all Orders according to date from.
        /// </summary>
        /// <param name="dateFrom">Date range from.</param>
        /// <returns>List of sales document list elements which are within given appropriate incremental sync.</returns>
        public List<SaleDocumentIncrementalListElementModel> GetIncrementalSyncListElems(DateTime dateFrom)
        {
            // Unlike the range queries, dateFrom is neither truncated nor sent as Date. It goes
            // out as DateTime, so the cut-off keeps its hour, minute and second instead of falling
            // back to midnight.
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@DateFrom", SqlDbType.DateTime) {Value = dateFrom},
            };

            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveIncrementalSync";
            return base.GetList<SaleDocumentIncrementalListElementModel>(storedProcedureName, parameters);
        }


        /// <summary>
        /// Gets Sales Document Status By Sales Document Oid
        /// </summary>
        /// <param name="documentOid">SalesDocumentOid of Sales.ElementDefinition</param>
        /// <returns>Sales document status model</returns> 
        public virtual SaleDocumentStatusModel GetSaleDocumentStatus(int documentOid)
        {
            // GetObject maps a single result to SaleDocumentStatusModel rather than returning a
            // list.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("Oid", SqlDbType.Int) {Value = documentOid}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveStatusByOid";
            return base.GetObject<SaleDocumentStatusModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Reads one SaleDocumentFiscalStatusModel through GetObject, sending id under the name
        /// DocumentOid.
        /// </summary>
        public SaleDocumentFiscalStatusModel RetrieveFiscalStatusById(int id)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("DocumentOid", SqlDbType.Int) {Value = id},
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveFiscalStatus";
            return base.GetObject<SaleDocumentFiscalStatusModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Reads one SaleFiscalPreconditionModel for the document through GetObject, sending id
        /// under the name Oid.
        /// </summary>
        public SaleFiscalPreconditionModel RetrieveFiscalPreconditionById(int id)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("Oid", SqlDbType.Int) {Value = id},
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSaleFiscalPreconditions";
            return base.GetObject<SaleFiscalPreconditionModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Sends the receipt number and fiscal device number for the document. ExecuteSP is used
        /// instead of ExecuteSPInt, so this method hands no row count or success flag back to its
        /// caller.
        /// </summary>
        public void ChangeFiscalStatusById(int documentId, int receiptNumber, string fiscalDeviceNo)
        {
            // FiscalDeviceNo is NVarChar without a Size, so its length is taken from the value
            // passed in.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("DocumentOid", SqlDbType.Int) {Value = documentId},
                new SqlParameter("ReceiptNumber", SqlDbType.Int) {Value = receiptNumber},
                new SqlParameter("FiscalDeviceNo", SqlDbType.NVarChar) {Value = fiscalDeviceNo},
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_ChangeFiscalStatusById";

            SQLHelper.ExecuteSP(storedProcedureName, parameters);
        }

        /// <summary>
        /// Returns a single string from the _RetrieveSaleFiscalNip procedure via ExecuteSPString
        /// instead of mapping a model.
        /// </summary>
        public string RetrieveFiscalNip(int id)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("Oid", SqlDbType.Int) {Value = id},
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSaleFiscalNip";
            return SQLHelper.ExecuteSPString(storedProcedureName, parameters);
        }

        /// <summary>
        /// Returns the document's fiscal positions as a list of SaleFiscalPositionModel, keyed by
        /// the same Oid parameter as the other fiscal reads.
        /// </summary>
        public List<SaleFiscalPositionModel> RetrieveFiscalPositions(int id)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("Oid", SqlDbType.Int) {Value = id},
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSaleFiscalPositions";
            return base.GetList<SaleFiscalPositionModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Returns the document's fiscal payments as a list of SaleFiscalPaymentModel, keyed by the
        /// same Oid parameter as the other fiscal reads.
        /// </summary>
        public List<SaleFiscalPaymentModel> RetrieveFiscalPayments(int id)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("Oid", SqlDbType.Int) {Value = id},
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSaleFiscalPayments";
            return base.GetList<SaleFiscalPaymentModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Passes a set of ids to a procedure by writing them into a temp table within a single
        /// text batch. The procedure then runs with no arguments and works from that table.
        /// </summary>
        public List<SaleDocumentWZModel> GetListWZCorrections(IEnumerable<int> corrections)
        {
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveCorrectionsByOidList";
            var query = string.Empty;
            // Temp tables last for the connection's session, so a table left by an earlier batch
            // is emptied and reused, and is created otherwise. The newline between the IF line and
            // the ELSE line is only whitespace, so together they form one IF...ELSE statement.
            query += @"IF OBJECT_ID('tempdb..#WebAPIOidTable') IS NOT NULL TRUNCATE TABLE #WebAPIOidTable" +
                     Environment.NewLine;
            query += @"ELSE CREATE TABLE #WebAPIOidTable ([Oid] INT PRIMARY KEY);" + Environment.NewLine;
            // Distinct is needed because [Oid] is the primary key, and a repeated id would make
            // its INSERT fail. For corrections 5, 5, 9 the loop emits two INSERT lines, one for 5
            // and one for 9. The ids are ints, so they appear as bare digits.
            foreach (var s in corrections.Distinct())
            {
                query +=
                    $@"INSERT INTO #WebAPIOidTable ([Oid]) VALUES ({s});" + Environment.NewLine;
            }

            // The procedure is called with no arguments, so the ids reach it only through
            // #WebAPIOidTable. An empty input leaves the table empty when the procedure runs.
            query += $"exec {storedProcedureName};" + Environment.NewLine;
            // This GetList overload takes the whole batch text rather than a procedure name plus a
            // parameter list.
            return base.GetList<SaleDocumentWZModel>(query);
        }

        /// <summary>
        /// Returns the SaleDocumentWZModel rows linked to one document, as produced by the
        /// _RetrieveWZByDocumentOid procedure.
        /// </summary>
        public virtual List<SaleDocumentWZModel> GetListWZ(int documentOid)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveWZByDocumentOid";
            return base.GetList<SaleDocumentWZModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Returns the SaleDocumentZMOModel rows linked to one document, as produced by the
        /// _RetrieveZMOByDocumentOid procedure.
        /// </summary>
        public virtual List<SaleDocumentZMOModel> GetListZMO(int documentOid)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveZMOByDocumentOid";
            return base.GetList<SaleDocumentZMOModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all catalogs.
        /// </summary>
        public List<CatalogModel> GetCatalogs()
        {
            var parameters = new List<SqlParameter>();
            // The catalog, marker and kind readers all share this shape: no parameters and one
            // table-prefixed procedure, mapped straight to their model list.
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveCatalogs";

            return base.GetList<CatalogModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all markers.
        /// </summary>
        public List<MarkerModel> GetMarkers()
        {
            var parameters = new List<SqlParameter>();
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveMarkers";

            return base.GetList<MarkerModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all kinds.
        /// </summary>
        public List<KindModel> GetKinds()
        {
            var parameters = new List<SqlParameter>();
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveKinds";

            return base.GetList<KindModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all dimension classification.
        /// </summary>
        public List<DimensionClassificationModel> GetDimensionClassifications()
        {
            var parameters = new List<SqlParameter>();
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveClassification";

            // The raw classification rows are passed to a DictionaryElementDataAdapter, resolved
            // from the Unity container on each call, together with the dictionary name
            // HMF_SalesInvoiceClassification. The list returned is whatever LoadElements produces
            // from them.
            return UnityContainer.Resolve<DictionaryElementDataAdapter>().LoadElements(base.GetList<DimensionClassificationModel>(storedProcedureName,
                parameters), "HMF_SalesInvoiceClassification");
        }

        /// <summary>
        /// Retrieves all dimension classification for position.
        /// </summary>
        public List<DimensionClassificationModel> GetPositionDimensionClassifications()
        {
            var parameters = new List<SqlParameter>();
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePositionClassification";

            // Same as GetDimensionClassifications, but reads position classifications and passes
            // the dictionary name HMF_SalesInvoicePositionClassification to LoadElements.
            return UnityContainer.Resolve<DictionaryElementDataAdapter>().LoadElements(base.GetList<DimensionClassificationModel>(storedProcedureName,
                parameters), "HMF_SalesInvoicePositionClassification");
        }

        /// <summary>
        /// Retrieves all Dimensions for sales document.
        /// </summary>
        /// <param name="documentOid">Document oid.</param>
        /// <param name="isStandard">Is dimension standard</param>
        /// <returns>List of Dimensions.</returns>
        public List<DimensionModel> GetDocumentDimensions(int documentOid, bool isStandard)
        {
            // isStandard is sent as a bit, so a single call returns only one of the two dimension
            // groups. Callers needing both must call twice.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid},
                new SqlParameter("@IsStandard", SqlDbType.Bit) {Value = isStandard}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveDimensionsByDocumentOid";
            return base.GetList<DimensionModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all Dimensions for sales document position.
        /// </summary>
        /// <param name="positionOid">Position oid.</param>
        /// <param name="isStandard">Is dimension standard</param>
        /// <returns>List of Dimensions.</returns>
        public List<DimensionModel> GetDocumentPositionDimensions(int positionOid, bool isStandard)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@PositionOid", SqlDbType.Int) {Value = positionOid},
                new SqlParameter("@IsStandard", SqlDbType.Bit) {Value = isStandard}
            };
            // Reads dimensions for one position only, keyed by @PositionOid instead of the
            // document.
            var storedProcedureName =
                ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePositionDimensionsByPositionOid";
            return base.GetList<DimensionModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves all Dimensions for list of sales document positions.
        /// </summary>
        /// <param name="documentOid">Document oid.</param>
        /// <param name="isStandard">Is dimension standard</param>
        /// <returns>list of PositionDimensionModel.</returns>
        public List<PositionDimensionModel> GetDocumentPositionsDimensions(int documentOid, bool isStandard)
        {
            // One call returns dimensions for every position of the document as
            // PositionDimensionModel rows. This replaces one GetDocumentPositionDimensions call
            // per position.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid},
                new SqlParameter("@IsStandard", SqlDbType.Bit) {Value = isStandard}
            };

            var storedProcedureName =
                ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePositionsDimensionsByDocumentOid";
            return base.GetList<PositionDimensionModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Update new dimension value for sales document
        /// </summary>
        /// <param name="documentOid">Document oid.</param>
        /// <param name="dimensionModel">dimensionModel.</param>
        /// <returns>1 if success</returns> 
        public int UpdateDimension(int documentOid, DimensionModel dimensionModel)
        {
            // Dereferences dimensionModel, so a null model throws before anything is sent. The int
            // from the procedure is returned as is, and UpdateDimensions treats zero or below as
            // failure.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid},
                new SqlParameter("@DimensionCode", SqlDbType.NVarChar) {Value = dimensionModel.Code},
                new SqlParameter("@DimensionValue", SqlDbType.NVarChar) {Value = dimensionModel.Value},
            };
            var storedProcedureName =
                ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_UpdateDimensionByDocumentOid";
            return SQLHelper.ExecuteSPInt(storedProcedureName, parameters);
        }

        /// <summary>
        /// Update new dimensions value for sales document
        /// </summary>
        /// <param name="documentOid">Document oid.</param>
        /// <param name="dimensionModel">dimensionModel.</param>
        /// <returns>1 if success</returns>
        public int UpdateDimensions(int documentOid, List<DimensionModel> dimensionModel)
        {
            // result holds the outcome of the last update attempted. It stays 0 when
            // dimensionModel is empty, so an empty list ends in a rollback and a return of 0.
            var result = 0;
            try
            {
                var savepointName = "UpdateSalesDims";
                // Caps the name at 32 characters, the length SQL Server allows for a transaction
                // name.
                if (savepointName.Length > 32) savepointName = savepointName.Substring(0, 32);

                // The new transaction is both the using variable and the container's Transaction
                // property. The using block disposes it on exit, and the finally below clears the
                // property so the container does not keep pointing at a disposed transaction.
                using (var transaction =
                    connectionContainer.Transaction =
                        connectionContainer.Connection.BeginTransaction(IsolationLevel.Serializable,
                            savepointName))
                {
                    try
                    {
                        // Trace for three dimensions where the second update returns 0: the first
                        // sets result to 1, the second sets it to 0 and breaks, and the third is
                        // never sent. Since result is 0, the first update is then rolled back.
                        foreach (var dimension in dimensionModel)
                        {
                            result = UpdateDimension(documentOid, dimension);
                            if (result <= 0) break;
                        }

                        // Reaching here with a positive result means the list was non-empty and
                        // every update sent returned a positive value. Only that case commits.
                        if (result > 0)
                        {
                            connectionContainer?.Transaction?.Commit();
                        }
                        else
                        {
                            connectionContainer?.Transaction?.Rollback();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from an update turns the return into -1, distinct from the
                        // 0 of a refused update. It is logged and everything in the transaction is
                        // rolled back.
                        result = -1;
                        this.logService.Error(ex);
                        connectionContainer?.Transaction?.Rollback();
                    }
                }

                return result;
            }
            finally
            {
                // Runs on every exit path, including an exception from BeginTransaction itself,
                // which no catch here intercepts.
                if (connectionContainer != null)
                {
                    connectionContainer.Transaction = null;
                }
            }
        }

        /// <summary>
        /// Update new dimension value for sales document position
        /// </summary>
        /// <param name="positionOid">Position oid.</param>
        /// <param name="dimensionModel">dimensionModel.</param>
        /// <returns>1 if success</returns> 
        public int UpdatePositionDimension(int positionOid, DimensionModel dimensionModel)
        {
            // Same contract as UpdateDimension, but keyed by position: zero or below from the
            // procedure counts as failure for the batch callers.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@PositionOid", SqlDbType.Int) {Value = positionOid},
                new SqlParameter("@DimensionCode", SqlDbType.NVarChar) {Value = dimensionModel.Code},
                new SqlParameter("@DimensionValue", SqlDbType.NVarChar) {Value = dimensionModel.Value},
            };
            var storedProcedureName =
                ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_UpdatePositionDimensionByPositionOid";
            return SQLHelper.ExecuteSPInt(storedProcedureName, parameters);
        }

        /// <summary>
        /// Update new dimensions value for sales document position
        /// </summary>
        /// <param name="positionOid">Position oid.</param>
        /// <param name="dimensionModel">dimensionModel.</param>
        /// <returns>1 if success</returns>
        public int UpdatePositionDimensions(int positionOid, List<DimensionModel> dimensionModel)
        {
            // Every dimension in the list is written to the same positionOid inside one
            // serializable transaction. The first result of zero or below stops the loop and
            // discards all writes made so far, while an empty list returns 0 with nothing
            // committed.
            var result = 0;
            try
            {
                // Uses the same transaction name as the list-of-positions overload below. Both
                // also cap it at SQL Server's 32-character limit for transaction names.
                var savepointName = "UpdateSalesPosDims";
                if (savepointName.Length > 32) savepointName = savepointName.Substring(0, 32);

                using (var transaction =
                    connectionContainer.Transaction =
                        connectionContainer.Connection.BeginTransaction(IsolationLevel.Serializable,
                            savepointName))
                {
                    try
                    {
                        foreach (var dimension in dimensionModel)
                        {
                            result = UpdatePositionDimension(positionOid, dimension);
                            if (result <= 0) break;
                        }

                        if (result > 0)
                        {
                            connectionContainer?.Transaction?.Commit();
                        }
                        else
                        {
                            connectionContainer?.Transaction?.Rollback();
                        }
                    }
                    catch (Exception ex)
                    {
                        // As in UpdateDimensions, an exception maps to -1 after logging and
                        // rollback, which callers can tell apart from a 0 refusal.
                        result = -1;
                        this.logService.Error(ex);
                        connectionContainer?.Transaction?.Rollback();
                    }
                }

                return result;
            }
            finally
            {
                // Clears the stored transaction whether the batch committed, rolled back or threw.
                if (connectionContainer != null)
                {
                    connectionContainer.Transaction = null;
                }
            }
        }

        /// <summary>
        /// Update new dimensions values for document positions
        /// </summary>
        /// <param name="positionsDimensionsModel">positions dimensionModels.</param>
        /// <returns>1 if success</returns>
        public int UpdatePositionDimensions(List<PositionDimensionModel> positionsDimensionsModel)
        {
            // Here each element carries its own PositionOid, so one transaction can cover several
            // positions. A failure on any one of them rolls back the writes already made for the
            // others.
            var result = 0;
            try
            {
                var savepointName = "UpdateSalesPosDims";
                if (savepointName.Length > 32) savepointName = savepointName.Substring(0, 32);

                using (var transaction =
                    connectionContainer.Transaction =
                        connectionContainer.Connection.BeginTransaction(IsolationLevel.Serializable,
                            savepointName))
                {
                    try
                    {
                        foreach (var dimensionsModel in positionsDimensionsModel)
                        {
                            // The same element supplies the position key and, as the
                            // DimensionModel argument, the Code and Value that
                            // UpdatePositionDimension sends.
                            result = UpdatePositionDimension(dimensionsModel.PositionOid, dimensionsModel);
                            if (result <= 0) break;
                        }

                        if (result > 0)
                        {
                            connectionContainer?.Transaction?.Commit();
                        }
                        else
                        {
                            connectionContainer?.Transaction?.Rollback();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exception path: -1 is returned, the error is logged, and the transaction
                        // is rolled back.
                        result = -1;
                        this.logService.Error(ex);
                        connectionContainer?.Transaction?.Rollback();
                    }
                }

                return result;
            }
            finally
            {
                if (connectionContainer != null)
                {
                    connectionContainer.Transaction = null;
                }
            }
        }

        /// <summary>
        /// Retrieves all Aspects for sales document.
        /// </summary>
        /// <param name="documentOid">Document oid.</param>
        /// <returns>List of AspectDocument.</returns>
        public virtual List<AspectDocumentModel> GetDocumentAspects(int documentOid)
        {
            // Returns the aspect rows for the whole document as AspectDocumentModel items.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@DocumentOid", SqlDbType.Int) {Value = documentOid}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAspectsByDocumentOid";
            return base.GetList<AspectDocumentModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Retrieves Aspects for sales document position.
        /// </summary>
        /// <param name="positionOid">Document position oid.</param>
        /// <returns>List of AspectDocument.</returns>
        public virtual List<AspectPositionModel> GetDocumentPositionAspect(int positionOid)
        {
            // Returns the aspect rows for a single position, keyed by @PositionOid.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@PositionOid", SqlDbType.Int) {Value = positionOid}
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAspectByPositionOid";
            return base.GetList<AspectPositionModel>(storedProcedureName, parameters);
        }

        /// <summary>
        /// Updates Aspects for document positions.
        /// </summary>
        /// <param name="models">Aspects</param>
        public void UpdateDocumentPositionAspect(IEnumerable<AspectPositionModel> models)
        {
            // The DataTable is sent as a table-valued parameter, whose columns SQL Server matches
            // by position. Adding, removing or reordering a column here must match the column
            // order of dim.Divisions_hm.
            var aspects = new DataTable();
            aspects.Columns.Add("ItemID", typeof(int));
            aspects.Columns.Add("DivisionID", typeof(int));
            aspects.Columns.Add("DivisionGuid", typeof(string));
            aspects.Columns.Add("DivisionPercent", typeof(decimal));
            aspects.Columns.Add("DivisionAmount", typeof(decimal));
            aspects.Columns.Add("Dim0", typeof(int));
            aspects.Columns.Add("Dim1", typeof(int));
            aspects.Columns.Add("Dim2", typeof(int));
            aspects.Columns.Add("Dim3", typeof(int));
            aspects.Columns.Add("Dim4", typeof(int));
            aspects.Columns.Add("Dim5", typeof(int));
            aspects.Columns.Add("Dim6", typeof(int));
            aspects.Columns.Add("Dim7", typeof(int));
            aspects.Columns.Add("Dim8", typeof(int));
            aspects.Columns.Add("Dim9", typeof(int));

            foreach (var model in models)
            {
                var row = aspects.NewRow();
                row["ItemID"] = model.Oid;
                // Nullable ids become DBNull.Value when empty, because a DataRow stores SQL NULL
                // as DBNull rather than as a CLR null.
                row["DivisionID"] = model.DivisionOid ?? (object)DBNull.Value;
                // DivisionGuid, DivisionPercent and DivisionAmount are copied without a DBNull
                // fallback, unlike the nullable id and Dim columns.
                row["DivisionGuid"] = model.DivisionGuid;
                row["DivisionPercent"] = model.DivisionPercent;
                row["DivisionAmount"] = model.DivisionAmount;
                row["Dim0"] = model.Dim0 ?? (object)DBNull.Value;
                row["Dim1"] = model.Dim1 ?? (object)DBNull.Value;
                row["Dim2"] = model.Dim2 ?? (object)DBNull.Value;
                row["Dim3"] = model.Dim3 ?? (object)DBNull.Value;
                row["Dim4"] = model.Dim4 ?? (object)DBNull.Value;
                row["Dim5"] = model.Dim5 ?? (object)DBNull.Value;
                row["Dim6"] = model.Dim6 ?? (object)DBNull.Value;
                row["Dim7"] = model.Dim7 ?? (object)DBNull.Value;
                row["Dim8"] = model.Dim8 ?? (object)DBNull.Value;
                row["Dim9"] = model.Dim9 ?? (object)DBNull.Value;
                aspects.Rows.Add(row);
            }

            // With an empty models sequence the table-valued parameter carries zero rows and the
            // procedure still runs. @bind_token is given DBNull.Value, which sends an explicit SQL
            // NULL rather than leaving the parameter out.
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter
                {
                    // TypeName names the user-defined table type. SqlDbType is left unset and is
                    // inferred as Structured from the DataTable value.
                    ParameterName = "@TDivisions",
                    TypeName = "dim.Divisions_hm",
                    Value = aspects
                },

                new SqlParameter
                {
                    ParameterName = "@bind_token",
                    SqlDbType = SqlDbType.VarChar,
                    Value = DBNull.Value
                }
            };

            // This procedure name is fixed rather than built from ClassDefinition, so it does not
            // change with the adapter's schema or table.
            var storedProcedureName = "dim.SaveDocumentItemDivisions_hm_dp";
            SQLHelper.ExecuteSP(storedProcedureName, parameters);
        }

        public List<SaleDocumentListElementModel> GetPagedDocument(int page, int limitPerPage,
            enumOrderByType orderByType)
        {
            // orderByType is an enum placed in an Int parameter, so it is sent as its underlying
            // integer value. Renumbering the enum changes what the procedure receives.
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@Page", SqlDbType.Int) {Value = page},
                new SqlParameter("@Limit", SqlDbType.Int) {Value = limitPerPage},
                new SqlParameter("@OrderBy", SqlDbType.Int) {Value = orderByType},
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePagedDocument";
            return GetList<SaleDocumentListElementModel>(storedProcedureName, parameters);
        }

        public int GetSalesCount()
        {
            // Passes null instead of an empty parameter list, unlike the other parameterless calls
            // here.
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSalesCount";
            return SQLHelper.ExecuteSPInt(storedProcedureName, null);
        }

        /// <summary>
        /// Uses the same temp-table batch as GetListWZCorrections: it fills #WebAPIOidTable and
        /// then runs a procedure with no arguments that works from that table. A different
        /// procedure is called here.
        /// </summary>
        public List<SaleDocumentWZModel> GetListWZByOidList(List<int> idList)
        {
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveListWZByOidList";
            var query = string.Empty;
            query += @"IF OBJECT_ID('tempdb..#WebAPIOidTable') IS NOT NULL TRUNCATE TABLE #WebAPIOidTable" +
                     Environment.NewLine;
            query += @"ELSE CREATE TABLE #WebAPIOidTable ([Oid] INT PRIMARY KEY);" + Environment.NewLine;
            // Distinct again keeps a repeated id from breaking the table's primary key. An empty
            // idList runs the procedure against an empty table.
            foreach (var s in idList.Distinct())
            {
                query +=
                    $@"INSERT INTO #WebAPIOidTable ([Oid]) VALUES ({s});" + Environment.NewLine;
            }

            query += $"exec {storedProcedureName};" + Environment.NewLine;
            return base.GetList<SaleDocumentWZModel>(query);
        }

        public bool IsSettledById(int documentId)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@Oid", SqlDbType.Int) {Value = documentId},
            };
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_IsSettledById";
            // Only a result of exactly 1 counts as settled; 0, negative values or any other number
            // return false.
            return SQLHelper.ExecuteSPInt(storedProcedureName, parameters) == 1;
        }
        
        
        /// <summary>
        /// Passes document type codes through a temp table. The date range goes as arguments in the
        /// exec line.
        /// </summary>
        public List<SaleDocumentListElementModel> GetAllByDocumentTypeList(List<string> documentTypeCodes, DateTime dateFrom, DateTime dateTo)
        {
            var storedProcedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveAllByDocumentTypeListWithRange";
            var query = string.Empty;
            // Uses its own temp table, so it does not collide with #WebAPIOidTable in the same
            // session. Like the id batches, it empties the table if it exists and creates it
            // otherwise.
            query += @"IF OBJECT_ID('tempdb..#WebAPIDocumentyTypeCodes') IS NOT NULL TRUNCATE TABLE #WebAPIDocumentyTypeCodes" +
                     Environment.NewLine;
            query += @"ELSE CREATE TABLE #WebAPIDocumentyTypeCodes ([Code] NVARCHAR(100) PRIMARY KEY);" + Environment.NewLine;
            // Codes are strings, so each one is wrapped in quotes and any single quote inside it
            // is doubled. The code O'K is written as 'O''K'. Distinct drops exact repeats before
            // they reach the primary key.
            foreach (var s in documentTypeCodes.Distinct())
            {
                query +=
                    @"INSERT INTO #WebAPIDocumentyTypeCodes ([Code]) VALUES ('" + s?.Replace("'", "''") + "');" + Environment.NewLine;
            }

            // Both dates are cut to the day and written as yyyy-MM-dd string literals. They are
            // passed by position, so their order must match the procedure's first two parameters.
            query += $"exec {storedProcedureName} '{dateFrom.Date.ToString("yyyy-MM-dd")}', '{dateTo.Date.ToString("yyyy-MM-dd")}';" + Environment.NewLine;
            return base.GetList<SaleDocumentListElementModel>(query);
        }
        #endregion
    }
}
