/*
 * Keeps one module-database container per managed thread id and one shared master container. Both
 * are created lazily on first request. CloseAll disposes and forgets them, so later calls build
 * new ones.
 */
using System.Collections.Concurrent;
using System.Threading;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;

namespace PrilaDex.WebAPI.DAL.MultiConnection
{
    /// <summary>
    /// Pula połączeń: jedno połączenie z bazą modułu na wątek (adaptery danych i <see cref="SQLHelper"/> jednego
    /// żądania dzielą połączenie i transakcję) oraz jedno połączenie z bazą master.
    /// </summary>
    public class ConnectionPool : IConnectionPool
    {
        private readonly ConnectionDependencyFactory connectionDependencyFactory;
        private readonly ConcurrentDictionary<int, IConnectionContainer> connections = new ConcurrentDictionary<int, IConnectionContainer>();
        private IConnectionContainer masterConnection;

        public ConnectionPool(ConnectionDependencyFactory connectionDependencyFactory)
        {
            this.connectionDependencyFactory = connectionDependencyFactory;
        }

        public IConnectionContainer GetConnection()
        {
            // Two requests served one after another by the same thread reuse the same container
            // and any transaction left on it.
            return connections.GetOrAdd(Thread.CurrentThread.ManagedThreadId, _ => connectionDependencyFactory.CreateConnectionContainer());
        }

        public IConnectionContainer GetMasterConnection()
        {
            // The dictionary doubles as the lock for the master container, so two threads cannot
            // both create it.
            lock (connections)
            {
                return masterConnection ?? (masterConnection = connectionDependencyFactory.CreateMasterConnectionContainer());
            }
        }

        public void CloseAll()
        {
            foreach (var key in connections.Keys)
            {
                // TryRemove before Dispose means that when CloseAll runs twice at once, each
                // container is disposed by only one of the calls.
                if (connections.TryRemove(key, out var connection))
                {
                    connection.Dispose();
                }
            }
            lock (connections)
            {
                masterConnection?.Dispose();
                masterConnection = null;
            }
        }
    }
}
