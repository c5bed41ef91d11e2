/*
 * Reads pricing data for products through stored procedures. It covers price factors for a given
 * price type, quantity, product, contractor, department and date, as well as sale prices,
 * quantitative discounts, individual discounts and price order rows. Every method builds a list of
 * SqlParameters, possibly empty, and hands it with a procedure name to the inherited GetList,
 * typed by the generic argument. GetPriceFactors calls a fixed HM-schema procedure with a wide
 * parameter set. Every other method composes the procedure name from the ClassDefinition schema
 * and table name plus a fixed suffix.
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
    public class ProductPriceDataAdapter : BaseReadOnlyDataAdapter<ProductModel>
    {
        #region Constructors
        public ProductPriceDataAdapter( IUnityContainer unityContainer, ISQLHelper sqlHelper ) : base( unityContainer, sqlHelper )
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Collects the factors for one price. The caller supplies product and contractor kind ids
        /// as well as their own ids, and the procedure receives thirteen parameters, four of them
        /// fixed constants.
        /// </summary>
        public List< PriceFactorModel > GetPriceFactors( int priceType, decimal quantity, int productOid, int productKindOid, int contractorOid, int contractorKindOid, int departmentOid, bool periodPricing, DateTime? datePrice )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@priceType", SqlDbType.Int ) { Value = priceType } );            
            sqlParams.Add( new SqlParameter( "@productId", SqlDbType.Int ) { Value = productOid } );
            sqlParams.Add( new SqlParameter( "@productKindId", SqlDbType.Int ) { Value = productKindOid } );            
            sqlParams.Add( new SqlParameter( "@contractorId", SqlDbType.Int ) { Value = contractorOid } );
            sqlParams.Add( new SqlParameter( "@contractorKindId", SqlDbType.Int ) { Value = contractorKindOid } );
            sqlParams.Add( new SqlParameter( "@departmentId", SqlDbType.Int ) { Value = departmentOid } );
            // The procedure takes a smallint flag, so the bool is sent as 1 or 0; for example
            // periodPricing false becomes 0.
            sqlParams.Add( new SqlParameter( "@usePeriodPricing", SqlDbType.SmallInt ) { Value = ( periodPricing ? 1 : 0 ) } );
            // A null date must become DBNull.Value, because ADO.NET treats a parameter whose Value
            // is null as not supplied rather than as SQL NULL. SqlDbType.Date also sends only the
            // date part of a supplied value.
            sqlParams.Add( new SqlParameter( "@date", SqlDbType.Date ) { Value = ( datePrice == null ? ( object )DBNull.Value : datePrice ) } );
            // Quantity arrives as a decimal but is sent as an SQL float here, whereas
            // GetPriceFactorsSpecific sends it as a decimal.
            sqlParams.Add( new SqlParameter( "@amount", SqlDbType.Float ) { Value = quantity } );            
            // These four values are constants not exposed to callers: include product price is 1,
            // while document base type, position id and regular-price-only are all 0.
            sqlParams.Add( new SqlParameter( "@includeProductPrice", SqlDbType.SmallInt ) { Value = 1 } );
            sqlParams.Add( new SqlParameter( "@documentBaseType", SqlDbType.SmallInt ) { Value = 0 } );
            sqlParams.Add( new SqlParameter( "@positionId", SqlDbType.Int ) { Value = 0 } );
            sqlParams.Add( new SqlParameter( "@productRegularPriceOnly", SqlDbType.SmallInt ) { Value = 0 } );

            var procedure = "HM.api_GetPriceFactores";

            return base.GetList<PriceFactorModel>( procedure, sqlParams );
        }

        /// <summary>
        /// Narrower variant keyed only by product, contractor and department ids. Unlike
        /// GetPriceFactors, it targets the procedure derived from ClassDefinition and sends the
        /// date as DateTime, which keeps any time part.
        /// </summary>
        public List< PriceFactorModel > GetPriceFactorsSpecific( int priceType, decimal quantity, int productOid, int contractorOid, int departmentOid, DateTime? datePrice )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@PriceType", SqlDbType.Int ) { Value = priceType } );
            sqlParams.Add( new SqlParameter( "@ProductOid", SqlDbType.Int ) { Value = productOid } );
            sqlParams.Add( new SqlParameter( "@ContractorOid", SqlDbType.Int ) { Value = contractorOid } );
            sqlParams.Add( new SqlParameter( "@DepartmentOid", SqlDbType.Int ) { Value = departmentOid } );
            sqlParams.Add( new SqlParameter( "@PeriodDate", SqlDbType.DateTime ) { Value = ( datePrice == null ? ( object )DBNull.Value : datePrice ) } );
            sqlParams.Add( new SqlParameter( "@Quantity", SqlDbType.Decimal ) { Value = quantity } );

            // The name is built from the schema, then ".essp_", the table name and a suffix; for
            // schema S and table T it reads S.essp_T_RetrievePriceFactors. Every method below uses
            // the same pattern, so a change to ClassDefinition renames all of their procedures.
            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePriceFactors";
            return base.GetList<PriceFactorModel>( procedure, sqlParams );
        }        

        /// <summary>
        /// Sale prices of one product, returned as ProductPriceModel, whereas the by-kind and
        /// unfiltered variants below return the extended model.
        /// </summary>
        public List< ProductPriceModel > GetProductSalePricesByProduct( int productOid )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@ProductOid", SqlDbType.Int ) { Value = productOid } );
            
            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSalePricesByProductOid";
            return base.GetList<ProductPriceModel>( procedure, sqlParams );
        }

        public List< ProductPriceExtModel > GetProductsSalePricesByProductKind( int productKindOid )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@ProductKindOid", SqlDbType.Int ) { Value = productKindOid } );

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSalePricesByProductKindOid";
            return base.GetList<ProductPriceExtModel>( procedure, sqlParams );
        }

        public List< ProductPriceExtModel > GetProductsSalePrices( )
        {
            // Left empty because the unfiltered procedure is called without arguments.
            var sqlParams = new List<SqlParameter>();            

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSalePrices";
            return base.GetList<ProductPriceExtModel>( procedure, sqlParams );
        }

        /// <summary>
        /// Discount queries follow the same by-product, by-kind and unfiltered split as sale
        /// prices, and only the by-product form returns the non-extended model.
        /// </summary>
        public List< QuantitativeDiscountModel > GetQuantitativeDiscountsByProduct( int productOid )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@ProductOid", SqlDbType.Int ) { Value = productOid } );

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveQuantitativeDiscountsByProductOid";
            return base.GetList<QuantitativeDiscountModel>( procedure, sqlParams );
        }

        public List< QuantitativeDiscountExtModel > GetQuantitativeDiscountsByProductKind( int productKindOid )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@ProductKindOid", SqlDbType.Int ) { Value = productKindOid } );

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveQuantitativeDiscountsByProductKindOid";
            return base.GetList<QuantitativeDiscountExtModel>( procedure, sqlParams );
        }

        public List< QuantitativeDiscountExtModel > GetQuantitativeDiscounts( )
        {
            var sqlParams = new List<SqlParameter>();            

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveQuantitativeDiscounts";
            return base.GetList<QuantitativeDiscountExtModel>( procedure, sqlParams );
        }

        /// <summary>
        /// Individual discounts are filtered by contractor or contractor kind instead of by
        /// product. Both filtered forms return IndividualDiscountModel, and only the unfiltered one
        /// returns the extended model.
        /// </summary>
        public List< IndividualDiscountModel > GetIndividualDiscountsByContractor( int contractorOid )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@ContractorOid", SqlDbType.Int ) { Value = contractorOid } );

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveIndividualDiscountsByContractorOid";
            return base.GetList<IndividualDiscountModel>( procedure, sqlParams );
        }

        public List< IndividualDiscountModel > GetIndividualDiscountsByContractorKind( int contractorKindOid )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@ContractorKindOid", SqlDbType.Int ) { Value = contractorKindOid } );

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveIndividualDiscountsByContractorKindOid";
            return base.GetList<IndividualDiscountModel>( procedure, sqlParams );
        }

        public List< IndividualDiscountExtModel > GetIndividualDiscounts( )
        {
            var sqlParams = new List<SqlParameter>();            

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveIndividualDiscounts";
            return base.GetList<IndividualDiscountExtModel>( procedure, sqlParams );
        }

        /// <summary>
        /// Returns a list rather than a single row for the given oid, via the RetrievePriceOrder
        /// procedure.
        /// </summary>
        public List< PriceOrderModel > GetPriceOrder( int oid )
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add( new SqlParameter( "@Oid", SqlDbType.Int ) { Value = oid } );

            string procedure = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePriceOrder";
            return base.GetList<PriceOrderModel>( procedure, sqlParams );
        }
        #endregion
    }
}
