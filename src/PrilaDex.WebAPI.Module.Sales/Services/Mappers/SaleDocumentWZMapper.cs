using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    /// <summary>
    /// Mapper dla dokumentu WZ
    /// </summary>
    public class SaleDocumentWZMapper : ISaleDocumentWZMapper
    {
        /// <summary>
        /// Mapuje obiekt <see cref="SaleDocumentWZModel"/> na obiekt <see cref="SaleDocumentWZ"/>
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public SaleDocumentWZ Map(SaleDocumentWZModel model)
        {
            // A null model yields null rather than throwing, so callers must check the result.
            if (model == null) return null;

            return new SaleDocumentWZ()
            {
                Id = model.Oid,
                DocumentNumber = model.DocumentNumber,
                IssueDate = model.IssueDate,
                OperationDate = model.OperationDate,
                RecipientId = model.RecipientOid
            };
        }

        /// <summary>
        /// Mapuje listę obiektów <see cref="SaleDocumentWZModel"/> na listę obiektów <see cref="SaleDocumentWZ"/>
        /// </summary>
        /// <param name="models"></param>
        /// <returns></returns>
        public List<SaleDocumentWZ> Map(IEnumerable<SaleDocumentWZModel> models)
        {
            // Null input gives null, while an empty sequence gives an empty list, so callers can
            // tell the two apart.
            if (models == null) return null;
            List<SaleDocumentWZ> items = new List<SaleDocumentWZ>();
            // Null elements map to null entries, so the result keeps the same count and order as
            // the input.
            foreach (SaleDocumentWZModel item in models) items.Add(Map(item));
            return items;
        }
    }
}
