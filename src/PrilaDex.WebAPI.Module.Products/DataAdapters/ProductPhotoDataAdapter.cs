/*
 * Reads product photo data through stored procedures. GetList(int) returns the photo list elements
 * of one product, and GetPhoto returns a single photo by its id. The generic GetList() and
 * GetObject(int) inherited from the read-only base are overridden to throw NotSupportedException,
 * so callers must use the two keyed methods.
 */
using System;
using System.Collections.Generic;
using Unity;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.Module.Products.Models;
using PrilaDex.WebAPI.Module.Products.Exceptions;

namespace PrilaDex.WebAPI.Module.Products.DataAdapters
{
    public class ProductPhotoDataAdapter : BaseReadOnlyDataAdapter<ProductModel>
    {
        #region Constructors
        public ProductPhotoDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper)
        {
        }
        #endregion

        #region Public Methods
        public override List<ProductModel> GetList()
        {
            throw new NotSupportedException();
        }

        public override ProductModel GetObject(int oid)
        {
            throw new NotSupportedException();
        }

        public List<ProductPhotoListElementModel> GetList(int productId)
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add(new SqlParameter("@ProductId", SqlDbType.Int) { Value = productId });

            // Procedure names in this adapter are fixed literals in the dbo schema, unlike the
            // price adapter, which builds most of its names from ClassDefinition.
            return base.GetList<ProductPhotoListElementModel>("dbo.essp_WS_ProductPhotos_RetrieveByProductId", sqlParams);
        }

        public ProductPhotoModel GetPhoto(int photoId)
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.Add(new SqlParameter("@PhotoId", SqlDbType.Int) { Value = photoId });

            return base.GetObject< ProductPhotoModel >("dbo.essp_WS_ProductPhotos_Retrieve", sqlParams);
        }
        #endregion
    }
}
