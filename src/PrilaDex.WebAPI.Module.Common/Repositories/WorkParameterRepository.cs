/*
 * Reads work parameters by their number from the generic work parameters repository and turns each
 * stored numeric value into an enum. Every public lookup passes a parameter number and a default
 * to the private retrieve helper, which does the lookup, checks the value and falls back to the
 * default.
 */
using System;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using PrilaDex.WebAPI.Module.Common.Repositories.Interfaces;

namespace PrilaDex.WebAPI.Module.Common.Repositories
{
    /// <summary>
    /// Parametry pracy programu Handel czytane z tabeli parametrów pracy (<see cref="WorkParametersModel"/>).
    /// </summary>
    public partial class WorkParameterRepository : IWorkParameterRepository
    {
        /// <summary>Numer parametru pracy: sposób naliczania rabatów.</summary>
        public const int DiscountWorkParameter = 1045;

        private readonly IGenericRepository<WorkParametersModel> workParametersRepository;

        public WorkParameterRepository(IGenericRepository<WorkParametersModel> workParametersRepository)
        {
            this.workParametersRepository = workParametersRepository;
        }

        public enumDiscountWorkParameter RetrieveDiscountWork(enumDiscountWorkParameter defaultValue)
        {
            return retrieve(DiscountWorkParameter, defaultValue);
        }

        private T retrieve<T>(int id, T defaultValue) where T : struct, Enum
        {
            // A missing row and a row with no numeric value both become null here.
            var value = workParametersRepository.GetById(id)?.NumericValue;
            // The value is cast to int before the check, and a number that matches no member of T
            // returns the default instead of an undefined enum value.
            if (value == null || !Enum.IsDefined(typeof(T), (int)value.Value))
                return defaultValue;
            return (T)Enum.ToObject(typeof(T), (int)value.Value);
        }
    }
}
