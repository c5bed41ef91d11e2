/*
 * Converts flat price-list subject rows into API view models. Plain subjects map one to one, while
 * detail rows are grouped by Oid so that each subject gets one header with a list of its prices.
 * The collection overloads call the single-item overloads and return null for a null input.
 */
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Models;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    public class PriceListDetailsMapper : IPriceListDetailsMapper
    {
        public PriceListSubject Map(PriceListSubjectModel model)
        {
            if (model == null)
                return null;

            return new PriceListSubject
            {
                Id = model.Oid,
                Code = model.Code,
                Name = model.Name
            };
        }

        /// <summary>
        /// Keeps input order, and a null element yields a null entry rather than being skipped.
        /// </summary>
        public List<PriceListSubject> Map(IEnumerable<PriceListSubjectModel> models)
        {
            if (models == null)
                return null;

            List<PriceListSubject> subjects = new List<PriceListSubject>();
            foreach(PriceListSubjectModel model in models)
            {
                subjects.Add(Map(model));
            }

            return subjects;
        }

        public PriceListSubjectDetails Map(IGrouping<int, PriceListDetailsModel> models)
        {
            // Header fields come from the first row of the group, so every row sharing an Oid is
            // expected to carry the same Code and Name; a null or empty group gives null.
            var model = models != null ? models.FirstOrDefault() : null;
            if (model == null)
                return null;

            PriceListSubjectDetails viewModel = new PriceListSubjectDetails()
            {
                Id = model.Oid,
                Code = model.Code,
                Name = model.Name
            };

            viewModel.Prices = new List<PriceListDetails>();
            foreach (var item in models)
            {
                // Each row becomes one price. A Currency of exactly "%" marks it as a percentage
                // and anything else as a fixed value, while PriceType and PriceKind are cast
                // numerically to their enums.
                PriceListDetails priceListDetails = new PriceListDetails
                {
                    Currency = item.Currency,
                    Value = item.Value,
                    PriceType = (enumSalePriceType)item.PriceType,
                    PriceKind = (enumPriceKind)item.PriceKind,
                    Type = "%".Equals(item.Currency) ? enumPriceFactorType.Percent : enumPriceFactorType.Value
                };

                viewModel.Prices.Add(priceListDetails);
            }

            return viewModel;
        }

        public List<PriceListSubjectDetails> Map(IEnumerable<PriceListDetailsModel> models)
        {
            if (models == null)
                return null;

            List<PriceListSubjectDetails> subjectDetails = new List<PriceListSubjectDetails>();
            // GroupBy keeps groups in the order each Oid first appears, so rows with Oid 5, 7, 5
            // give two subjects and the first holds two prices.
            foreach (var model in models.GroupBy(x => x.Oid))
            {
                subjectDetails.Add(Map(model));
            }

            return subjectDetails;
        }
    }
}
