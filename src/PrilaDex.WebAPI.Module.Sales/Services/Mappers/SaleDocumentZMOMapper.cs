using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    /// <summary>
    /// Mapper dla dokumentu ZMO
    /// </summary>
    public class SaleDocumentZMOMapper : ISaleDocumentZMOMapper
    {
        /// <summary>
        /// Mapuje obiekt <see cref="SaleDocumentZMOModel"/> na obiekt <see cref="SaleDocumentZMO"/>
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public SaleDocumentZMO Map(SaleDocumentZMOModel model)
        {
            if (model == null) return null;

            // Unlike the WZ mapping, this document carries SaleDate and a separate BuyerId
            // alongside the recipient.
            return new SaleDocumentZMO()
            {
                Id = model.Oid,
                DocumentNumber = model.DocumentNumber,
                IssueDate = model.IssueDate,
                SaleDate = model.SaleDate,
                RecipientId = model.RecipientOid,
                BuyerId = model.BuyerOid
            };
        }

        /// <summary>
        /// Mapuje listę obiektów <see cref="SaleDocumentZMOModel"/> na listę obiektów <see cref="SaleDocumentZMO"/>
        /// </summary>
        /// <param name="models"></param>
        /// <returns></returns>
        public List<SaleDocumentZMO> Map(IEnumerable<SaleDocumentZMOModel> models)
        {
            // Null input returns null, and an empty sequence returns an empty list.
            if (models == null) return null;
            List<SaleDocumentZMO> items = new List<SaleDocumentZMO>();
            // Each element goes through the single-item Map, so a null element stays a null entry
            // and the input order and count are kept.
            foreach (SaleDocumentZMOModel item in models) items.Add(Map(item));
            return items;
        }
    }
}
