/*
 * Hands out a connection container through IConnectionPool. With ConnectionPool, that is the
 * container of the calling thread, so callers on one thread share its connection and transaction.
 */
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;

namespace PrilaDex.WebAPI.DAL.MultiConnection
{
    /// <summary>
    /// Dostarcza <see cref="IConnectionContainer"/> bieżącego wątku z puli połączeń.
    /// </summary>
    public class ConnectionFactory
    {
        private readonly IConnectionPool connectionPool;

        public ConnectionFactory(IConnectionPool connectionPool)
        {
            this.connectionPool = connectionPool;
        }

        public IConnectionContainer GetConnectionContainer()
        {
            return connectionPool.GetConnection();
        }
    }
}
