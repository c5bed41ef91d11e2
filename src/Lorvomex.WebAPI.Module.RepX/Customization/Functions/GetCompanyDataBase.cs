/*
 * Base for report functions that read one company field for a date, optionally replaced by a
 * department's or an inventory's receiver data. The protected Evaluate accepts operand 0 only if
 * it names a public property of GetCompanyDataResult. It then calls GetCompanyData, which parses
 * operand 1 as a date and operand 2 as a positive id and dispatches to the department or inventory
 * lookup. Finally it calls GetCompanyProp, which reads the field by reflection. Any exception on
 * this path is returned as text.
 */
using DevExpress.XtraReports.Expressions;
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
    internal abstract class GetCompanyDataBase : ReportCustomFunctionOperatorBase
    {
        /// <summary>
        /// Lazy, so the company service and the repositories are created only when an evaluation
        /// reaches them. Department calls use only the department repository, and inventory calls
        /// use only the inventory repository.
        /// </summary>
        private readonly Lazy<ICompanyDataService> _companyDataService;
        private readonly Lazy<IGenericRepository<DepartmentModel>> _departmentsRepository;
        private readonly Lazy<IGenericRepository<InventoryModel>> _inventoriesRepository;

        protected GetCompanyDataBase(Lazy<ICompanyDataService> companyDataService,
            Lazy<IGenericRepository<DepartmentModel>> departmentsRepository, Lazy<IGenericRepository<InventoryModel>> inventoriesRepository)
        {
            _companyDataService = companyDataService;
            _departmentsRepository = departmentsRepository;
            _inventoriesRepository = inventoriesRepository;
        }

        /// <summary>
        /// Category to which a function relates
        /// </summary>
        public override string FunctionCategory => "Lorvomex";
        /// <summary>
        /// Min number of operands
        /// </summary>
        public override int MinOperandCount => 3;
        /// <summary>
        /// Max number of operands
        /// </summary>
        public override int MaxOperandCount => 3;

        /// <summary>
        /// The public instance properties of GetCompanyDataResult are the accepted field names,
        /// including the computed Telephones and Address. Adding a public property there widens
        /// what Evaluate accepts and what the derived descriptions list.
        /// </summary>
        protected virtual IEnumerable<string> GetCompanyProperties()
        {
            return typeof(GetCompanyDataResult).GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(x => x.Name);
        }

        /// <summary>
        /// Starts from the company data for the date, or for now when no date is given. The listed
        /// fields are replaced by the department's only when the department is found and flagged as
        /// a document receiver. Country and any field not assigned below keep the company's value.
        /// </summary>
        public CompanyData GetCompanyDataForDocument(DateTime? date, int? departmentId)
        {
            var result = _companyDataService.Value.GetCompanyData(date ?? DateTime.Now);
            if (departmentId != null)
            {
                var department = _departmentsRepository.Value.GetById(departmentId.Value);
                if (department?.UseInDocumentReportsAsReceiver == true)
                {
                    result.Name = department.Name;
                    result.City = department.DepartmentCity;
                    result.Street = department.Street;
                    result.HouseNo = department.HouseNo;
                    result.ApartmentNo = department.ApartmentNo;
                    result.PostalCode = department.PostalCode;
                    result.Province = department.Province;
                    result.Telephone1 = department.Telephone1;
                    result.Telephone2 = department.Telephone2;
                    result.Fax = department.Fax;
                    result.Email = department.Email;
                    result.WWW = department.WWW;
                }
            }
            return result;
        }

        /// <summary>
        /// Works like GetCompanyDataForDocument but copies the inventory's own field names and uses
        /// its separate receiver flag.
        /// </summary>
        public CompanyData GetCompanyDataForInventoryDocument(DateTime? date, int? inventoryId)
        {
            var result = _companyDataService.Value.GetCompanyData(date ?? DateTime.Now);
            if (inventoryId != null)
            {
                var inventory = _inventoriesRepository.Value.GetById(inventoryId.Value);
                if (inventory?.UseInInventoryDocumentReportsAsReceiver == true)
                {
                    result.Name = inventory.Name;
                    result.City = inventory.InventoryCity;
                    result.Street = inventory.InventoryStreet;
                    result.HouseNo = inventory.InventoryHouseNumber;
                    result.ApartmentNo = inventory.InventoryApartmentNumber;
                    result.PostalCode = inventory.InventoryPostalCode;
                    result.Province = inventory.Province;
                    result.Telephone1 = inventory.Telephone1;
                    result.Telephone2 = inventory.Telephone2;
                    result.Fax = inventory.Fax;
                    result.Email = inventory.Email;
                    result.WWW = inventory.WWW;
                }
            }
            return result;
        }

        protected virtual CompanyData GetCompanyData(bool isDepartmentFunction, params object[] operands)
        {
            DateTime? date = default;
            // A missing or unparsable date is not an error: date stays null and the company data
            // for the current time is used.
            string value = operands?.Length > 1 ? operands[1]?.ToString() : null;
            if (!string.IsNullOrEmpty(value) && DateTime.TryParse(value, out DateTime dateParam))
            {
                date = dateParam;
            }
            int? departmentId = default;
            value = operands?.Length > 2 ? operands[2]?.ToString() : null;
            // Zero, negative or non-numeric ids leave the id null, so no override is applied. For
            // example, "7" gives 7, while "0" or "abc" give null.
            if (!string.IsNullOrEmpty(value) && int.TryParse(value, out int departmentIdParam) && departmentIdParam > 0)
            {
                departmentId = departmentIdParam;
            }
            // The flag decides what operand 2 refers to: false treats it as an inventory id, true
            // as a department id.
            if (!isDepartmentFunction)
            {
                return GetCompanyDataForInventoryDocument(date, departmentId);
            }
            return GetCompanyDataForDocument(date, departmentId);
        }

        protected virtual string GetCompanyProp(string propertyName, CompanyData companyData)
        {
            // Reads by name from CompanyData, not from GetCompanyDataResult. If the name is
            // missing on CompanyData, GetProperty returns null, and Evaluate turns the resulting
            // exception into text.
            return typeof(CompanyData).GetProperty(propertyName).GetValue(companyData)?.ToString();
        }

        /// <summary>
        /// Shared entry point for the derived Evaluate overrides. An unknown field name returns a
        /// message instead of throwing, and any exception from the lookup or the read is returned
        /// as its message.
        /// </summary>
        protected string Evaluate(bool isDepartmentFunction, params object[] operands)
        {
            string companyProperty = operands?.Length > 0 ? operands[0]?.ToString() : null;
            if (string.IsNullOrEmpty(companyProperty) || !GetCompanyProperties().Any(x => x == companyProperty))
                return "Nieprawidłowa nazwa pola: '" + companyProperty + "'.";

            string propertyName = companyProperty;
            try
            {
                CompanyData companyData = GetCompanyData(isDepartmentFunction, operands);
                return GetCompanyProp(propertyName, companyData);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
