/*
 * Provides the report function that returns the company or department address for a date, with
 * chosen parts blanked out and the country appended, optionally translated. Evaluate puts the
 * field name "Address" in front of the caller's operands and calls the base evaluation with the
 * department flag set. The base then calls the overridden GetCompanyData and afterwards the
 * overridden GetCompanyProp. GetCompanyData checks and applies the omit list and stores the
 * localization in a per-thread field, which GetCompanyProp reads to translate the country.
 */
using Lorvomex.WebAPI.Module.RepX.Abstractions;
using Lorvomex.WebAPI.Module.RepX.Services;
using Lorvomex.WebApi.Domain.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    internal class GetCompanyAddressForDocument : GetCompanyDataBase
    {
        private readonly ITranslateTextService _translateTextService;
        /// <summary>
        /// Per-thread, so report evaluations running on different threads keep separate languages.
        /// GetCompanyData writes it and the GetCompanyProp call that follows on the same thread
        /// reads it; null or blank means the country is not translated.
        /// </summary>
        [ThreadStatic]
        private static string _localization;
        /// <summary>
        /// Only these names may appear in the omit list, and Description lists them as the allowed
        /// values.
        /// </summary>
        private readonly string[] _addressProperties = new string[] { nameof(CompanyData.City), nameof(CompanyData.PostalCode), nameof(CompanyData.Street),
            nameof(CompanyData.ApartmentNo), nameof(CompanyData.HouseNo), nameof(CompanyData.Country)};

        public GetCompanyAddressForDocument(
            Lazy<ICompanyDataService> companyDataService,
            Lazy<IGenericRepository<DepartmentModel>> departmentsRepository,
            Lazy<IGenericRepository<InventoryModel>> inventoriesRepository,
            ITranslateTextService translateTextService)
            : base(companyDataService, departmentsRepository, inventoriesRepository)
        {
            _translateTextService = translateTextService;
        }

        /// <summary>
        /// -1 replaces the base limit of three, so the trailing list of names to omit can be of any
        /// length.
        /// </summary>
        public override int MaxOperandCount => -1;

        /// <summary>
        /// Evaluate function
        /// </summary>
        /// <param name="operands"></param>
        /// <returns></returns>
        public override object Evaluate(params object[] operands)
        {
            // After the prepend the operands are: 0 field name, 1 date, 2 department id, 3
            // localization, 4 onward names to omit. A null operands array stays null, and the base
            // then returns its invalid-field message.
            object[] parameters = operands?.Prepend("Address").ToArray();
            return base.Evaluate(true, parameters);
        }

        protected override CompanyData GetCompanyData(bool isDepartmentFunction, params object[] operands)
        {
            // Example: caller operands (date, 5, "en", "Country") become five entries after the
            // prepend, so Skip(4) yields ["Country"].
            string[] propsNameToOmmit = operands?.Skip(4).Select(o => o.ToString()).ToArray() ?? Array.Empty<string>();
            List<string> invalidProps = propsNameToOmmit.Except(_addressProperties).ToList();
            // The base Evaluate catches this exception and returns its message as the function
            // result.
            if (invalidProps.Any())
                throw new InvalidOperationException((invalidProps.Count == 1 ? "Nieprawidłowa nazwa pola" : "Nieprawidłowe nazwy pól") + ": " + string.Join(", ", invalidProps));

            _localization = operands?.Length > 3 ? operands[3]?.ToString() : null;
            CompanyData companyData = base.GetCompanyData(isDepartmentFunction, operands);
            IEnumerable<PropertyInfo> propsToOmmit = propsNameToOmmit.Select(propertyName => typeof(CompanyData).GetProperty(propertyName))
                .Where(x => x != default(PropertyInfo))
                .ToList();
            foreach (PropertyInfo prop in propsToOmmit)
            {
                // Nulling Country here also suppresses the country suffix that GetCompanyProp
                // would add.
                prop.SetValue(companyData, null);
            }
            return companyData;
        }

        protected override string GetCompanyProp(string propertyName, CompanyData companyData)
        {
            string prop = base.GetCompanyProp(propertyName, companyData);
            // The country is added only when both the field value and the country are non-blank.
            if (!string.IsNullOrWhiteSpace(prop) && !string.IsNullOrWhiteSpace(companyData.Country))
            {
                string country = string.IsNullOrWhiteSpace(_localization) ? companyData.Country : _translateTextService.Translate(companyData.Country, _localization);
                prop = $"{prop}, {country}";
            }
            return prop;
        }

        /// <summary>
        /// Description about function. Default text contains sygnature of function.
        /// </summary>
        public override string Description => $"{Name}(DateTime date, int departmentId, string localization, params string[] propertiesToOmmit)\r\nZwraca adres z danych firmy obowiązujących dla przekazanej daty i przekazanego działu.\r\nParametr 'propertiesToOmmit' określa fragmenty adresu, które mają zostać pominięte.\r\nDozwolone wartości propertiesToOmmit: {string.Join(", ", _addressProperties)}.";
        /// <summary>
        /// A name of the function
        /// </summary>
        public override string Name => "GetCompanyAddressForDocument";
    }
}
