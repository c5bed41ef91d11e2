/*
 * Report function that returns one company field for a date, using a department's receiver data
 * when a department id is given.
 */
using Lorvomex.WebAPI.Module.RepX.Services;
using Lorvomex.WebApi.Domain.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models.EntityFrameworkCore;
using System;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    /// <summary>
    /// Description builds its list of fields from GetCompanyProperties, so the list follows the
    /// public properties of GetCompanyDataResult.
    /// </summary>
    internal class GetCompanyDataForDocument : GetCompanyDataBase
    {
        public GetCompanyDataForDocument(
            Lazy<ICompanyDataService> companyDataService, 
            Lazy<IGenericRepository<DepartmentModel>> departmentsRepository,
            Lazy<IGenericRepository<InventoryModel>> inventoriesRepository) 
            : base(companyDataService, departmentsRepository, inventoriesRepository)
        {
        }


        /// <summary>
        /// Evaluate function
        /// </summary>
        /// <param name="operands"></param>
        /// <returns></returns>
        public override object Evaluate(params object[] operands)
        {
            // Passes the operands unchanged as (field name, date, department id); true selects the
            // department lookup in the base.
            return base.Evaluate(true, operands);
        }

        /// <summary>
        /// Description about function. Default text contains sygnature of function.
        /// </summary>
        public override string Description => $"{Name}(string propertyName, DateTime date, int departmentId)\r\nZwraca wartość pola z danych firmy obowiązujących dla przekazanej daty i przekazanego działu.\r\nFunkcja zwraca dane dla nastepujących pól: {string.Join(", ", GetCompanyProperties())}.";
        /// <summary>
        /// A name of the function
        /// </summary>
        public override string Name => "GetCompanyDataForDocument";
    }
}
