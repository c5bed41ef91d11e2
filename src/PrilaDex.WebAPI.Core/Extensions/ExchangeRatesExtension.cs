/*
 * Registers the currency-exchange update feature in a Unity container, backed by a SQL Server
 * database. The container is returned for chaining, and nothing is registered without a connection
 * string.
 */
using Microsoft.EntityFrameworkCore;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Services;
using Lorvomex.WebApi.CurrencyExchange.Shared.DbContext;
using Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models.Services;
using Unity;

namespace PrilaDex.WebAPI.Core.Extensions
{
    /// <summary>
    /// Rozszerzenie potrzebne dla rejestracji aplikacji - modułu WebApi
    /// </summary>
    public static class ExchangeRatesExtension
    {
        /// <summary>
        /// Rejestracja funkcjonalności związanej z pobieraniem i sortowaniem kursów walut 
        /// </summary>
        /// <param name="container"></param>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static IUnityContainer RegisterUpdateExchangeRates(this IUnityContainer container, string connectionString)
        {
            // A null container or an empty connection string silently skips the whole
            // registration, so exchange-rate updates stay off; an empty result from
            // ResolveConnectionString ends up here.
            if (container == null || string.IsNullOrEmpty(connectionString))
            {
                return container;
            }

            var optionsBuilder = new DbContextOptionsBuilder<CurrencyExchangeServiceDbContext>();
            optionsBuilder.UseSqlServer(connectionString);
            // A single DbContext instance is registered, so every resolution shares the same
            // context.
            container.RegisterInstance(new CurrencyExchangeServiceDbContext(optionsBuilder.Options));
            container.RegisterType<ICurrencyExchangeUpdateService, CurrencyExchangeUpdateService>();
            // The registration is named after the job class, so this singleton IJob can coexist
            // with other named IJob registrations.
            container.RegisterSingleton<IJob, UpdateCurrencyExchangeJob>(nameof(UpdateCurrencyExchangeJob));
            container.RegisterType<IDefaultExchangeUpdateService, DefaultExchangeUpdateService>();

            return container;
        }
    }
}
