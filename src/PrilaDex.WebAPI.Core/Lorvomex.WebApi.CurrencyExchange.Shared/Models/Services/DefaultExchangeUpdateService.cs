/*
 * Reads and changes default exchange rate settings through one EF Core context. The read methods
 * query without change tracking. One returns the Kod values of Tw rows whose Typ equals 109, and
 * the others return Settings rows in section "DefaultExchangeRates" of file "WEBAPI.HM", either
 * all of them or one by key. The write methods add, remove or update a batch of rows and save
 * once. They return true only when at least one row was written, and they turn any exception into
 * false. Each method checks the token once at the start and returns an empty, null or false result
 * if it is already cancelled.
 */
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.CurrencyExchange.Shared.DbContext;
using Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Models.Services
{
    public class DefaultExchangeUpdateService : IDefaultExchangeUpdateService
    {
        /// <summary>
        /// Every method uses this one context, and a DbContext does not support concurrent
        /// operations, so each awaited call must finish before the next starts.
        /// </summary>
        private readonly CurrencyExchangeServiceDbContext _context;

        public DefaultExchangeUpdateService(CurrencyExchangeServiceDbContext context)
        {
            _context = context;
        }
        public async Task<IEnumerable<string>> GetExchangeRatesAsync(CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return Enumerable.Empty<string>();
            }

            return await _context.Tw
                .AsNoTracking()
                .Where(t => t.Typ == 109)
                .Select(t => t.Kod)
                .ToListAsync();
        }

        public async Task<IEnumerable<Settings>> GetDefaultExchangeRatesAsync(CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return Enumerable.Empty<Settings>();
            }

            // The rows come back detached, so edits to them reach the database only through
            // UpdateDefaultExchaneRatesAsync.
            return await _context.IniFile
                .AsNoTracking()
                .Where(
                i => i.Section == "DefaultExchangeRates"
                && i.File == "WEBAPI.HM")
                .ToListAsync();
        }

        public async Task<Settings> GetDefaultExchangeRateAsync(string code, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return null;
            }

            // Yields null both when cancelled and when no row has this key.
            return await _context.IniFile
                .AsNoTracking()
                .FirstOrDefaultAsync(
                i => i.Section == "DefaultExchangeRates"
                && i.File == "WEBAPI.HM"
                && i.Key == code);
        }

        public async Task<bool> AddDefaultCurrencyRatesAsync(IEnumerable<Settings> settings, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return false;
            }

            try
            {
                // This only marks the rows as added, and SaveChangesAsync writes them. An empty
                // list saves nothing and returns false.
                await _context.IniFile.AddRangeAsync(settings);

                return await _context.SaveChangesAsync() > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task<bool> RemoveDefaultExchangeRatesAsync(IEnumerable<Settings> settings, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return false;
            }

            try
            {
                // Runs one lookup per requested row by file, section and key, and drops misses, so
                // the tracked entities are what gets removed.
                var ini = settings.Select(s =>
                    {
                        return _context.IniFile.FirstOrDefault(i => i.File == s.File && i.Section == s.Section && i.Key == s.Key);        
                    }).Where(i => i != null).ToList();

                if (ini.Any())
                {
                    _context.RemoveRange(ini);

                    return await _context.SaveChangesAsync() > 0;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        public async Task<bool> UpdateDefaultExchaneRatesAsync(IEnumerable<Settings> settings, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return false;
            }

            try
            {
                // Attaches the given objects as modified, so every non-key column of each is
                // written.
                _context.UpdateRange(settings);

                return await _context.SaveChangesAsync() > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
