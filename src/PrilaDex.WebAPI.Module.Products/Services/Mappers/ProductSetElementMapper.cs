/*
 * Converts HMF product-set components into ProductSetElement view models, one per component, and
 * the list overload feeds each component of a CZestawyKompTw through the single-element Map. The
 * id and name come from the component's linked towar object. The code, quantity, and displayed
 * quantity and unit come from the component itself.
 */
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    public class ProductSetElementMapper : IProductSetElementMapper
    {
        /// <summary>
        /// Mapuje obiekt CZestKompTw na obiekt ProductSetElement.
        /// </summary>
        public ProductSetElement Map(HMF.Objects.CZestKompTw etw)
        {
            if (etw == null)
                return null;

            return new ProductSetElement
            {
                Id = etw.towar.id,
                Code = etw.KodTowaru,
                Name = etw.towar.nazwa,
                Quantity = etw.ilosc,
                DisplayQuantity = etw.iloscPrezentowane,
                DisplayUM = etw.jmPrezentowana
            };
        }

        /// <summary>
        /// Mapuje obiekt CZestawyKompTw na listę obiektów ProductSetElement.
        /// </summary>
        public List<ProductSetElement> Map(HMF.Objects.CZestawyKompTw list)
        {
            if (list == null)
                return null;

            List<ProductSetElement> model = new List<ProductSetElement>();

            // Null components become null entries and are not removed.
            foreach (HMF.Objects.CZestKompTw etw in list)
                model.Add(Map(etw));

            return model;
        }
    }
}
