/*
 * Runs raw SQL commands and stored procedures. Each call creates its own DbContext from the
 * injected factory and disposes it when the call ends. The methods differ only in which DbContext
 * helper they hand the work to and what they return: nothing, an int, a decimal, a string, a
 * nullable DateTime, a DataSet or a DataTable. Because no context is kept between calls,
 * concurrent calls never share a context.
 */
namespace Lorvomex.WebApi.Infrastructure
{
    using Microsoft.EntityFrameworkCore;
    using Lorvomex.WebApi.Infrastructure.DbContextFactory;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Threading;
    using System.Threading.Tasks;

    public class SQLHelperEntityFramework
    {
        /// <summary>
        /// This is whichever factory the container maps to IDbContextFactory&lt;DbContext&gt;, so
        /// the target database depends on which registration ran last.
        /// </summary>
        private readonly IDbContextFactory<DbContext> _contextFactory;

        public SQLHelperEntityFramework(IDbContextFactory<DbContext> contextFactory)
        {
            _contextFactory = contextFactory;
        }

        public void ExecuteCommand(string sqlCommand, int commandTimeout)
        {
            // The using block disposes the context even when the command throws, so a failed call
            // leaves no open context behind.
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                dbContext.ExecuteCommand(sqlCommand, commandTimeout);
            }
        }

        public int ExecuteCommandInt(string sqlCommand, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                return dbContext.ExecuteCommand(sqlCommand, commandTimeout, sqlParams);
            }
        }

        /// <summary>
        /// The await sits inside the using block so the context stays alive until the command
        /// finishes. The cancellation token comes before the params array, so a caller who passes
        /// parameters by position must also pass a token.
        /// </summary>
        public async Task<int> ExecuteCommandIntAsync(string sqlCommand, int commandTimeout, CancellationToken cancellationToken = default, params DbParameter[] sqlParams)
        {
            using (var context = _contextFactory.CreateDbContext())
            {
                return await context.ExecuteCommandAsync(sqlCommand, commandTimeout, cancellationToken, sqlParams);
            }
        }

        public DateTime? ExecuteCommandDateTime(string sqlCommand, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                return dbContext.ExecuteCommandDateTime(sqlCommand, commandTimeout, sqlParams);
            }
        }

        public string ExecuteCommandString(string sqlCommand, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                return dbContext.ExecuteCommandString(sqlCommand, commandTimeout, sqlParams);
            }
        }

        public void ExecuteSP(string nameSqlProcedure, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                dbContext.ExecuteSP(nameSqlProcedure, commandTimeout, sqlParams);
            }
        }

        public decimal ExecuteSPDecimal(string nameSqlProcedure, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                return dbContext.ExecuteSPDecimal(nameSqlProcedure, commandTimeout, sqlParams);
            }
        }

        public int ExecuteSPInt(string nameSqlProcedure, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                return dbContext.ExecuteSPInt(nameSqlProcedure, commandTimeout, sqlParams);
            }
        }

        public string ExecuteSPString(string nameSqlProcedure, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (var context = _contextFactory.CreateDbContext())
            {
                return context.ExecuteSPString(nameSqlProcedure, commandTimeout, sqlParams);
            }
        }

        /// <summary>
        /// The first argument names a stored procedure. GetDataSetCommand takes SQL text instead,
        /// and both pass nameTable on to the helper.
        /// </summary>
        public DataSet GetDataSet(string nameSqlProcedure, int commandTimeout, string nameTable, params DbParameter[] sqlParams)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                return dbContext.DataSet(nameSqlProcedure, commandTimeout, nameTable, sqlParams);
            }
        }

        public DataSet GetDataSetCommand(string sqlCommand, int commandTimeout, string nameTable, params DbParameter[] sqlParams)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                return dbContext.GetDataSetCommand(sqlCommand, commandTimeout, nameTable, sqlParams);
            }
        }

        /// <summary>
        /// As in ExecuteCommandIntAsync, awaiting inside the using block keeps the context open
        /// until the DataSet has been returned.
        /// </summary>
        public async Task<DataSet> GetDataSetCommandAsync(string sqlCommand, int commandTimeout, string nameTable, CancellationToken cancellationToken = default, params DbParameter[] sqlParams)
        {
            using (var context = _contextFactory.CreateDbContext())
            {
                return await context.GetDataSetCommandAsync(sqlCommand, commandTimeout, nameTable, cancellationToken, sqlParams);
            }
        }

        /// <summary>
        /// Unlike the other command methods, this one takes no parameter array, so the SQL text is
        /// sent to the helper as the only input besides the timeout.
        /// </summary>
        public DataTable GetDataTableCommand(string sqlCommand, int commantTimeout)
        {
            using (var dbContext = _contextFactory.CreateDbContext())
            {
                return dbContext.GetDataTableCommand(sqlCommand, commantTimeout);
            }
        }
    }
}
