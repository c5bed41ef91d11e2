/*
 * Holds one lazily created connection and the transaction begun on it. Each access to Connection
 * returns an open connection. Dispose drops both, so the next access builds a fresh one.
 */
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Interfaces;

namespace PrilaDex.WebAPI.DAL.MultiConnection
{
    /// <summary>
    /// Połączenie SqlClient otwierane przy pierwszym użyciu (i ponownie, gdy zostało zamknięte) oraz bieżąca transakcja.
    /// </summary>
    public class ConnectionContainer : IConnectionContainer
    {
        private readonly string connectionString;
        private SqlConnection connection;

        public ConnectionContainer(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public SqlConnection Connection
        {
            get
            {
                lock (this)
                {
                    if (connection == null)
                    {
                        connection = new SqlConnection(connectionString);
                    }
                    // A broken connection is closed first, which moves it to Closed so the next
                    // check reopens it.
                    if (connection.State == ConnectionState.Broken)
                    {
                        connection.Close();
                    }
                    if (connection.State == ConnectionState.Closed)
                    {
                        // A transaction cannot outlive the connection it was begun on, so
                        // reopening clears the stored one.
                        Transaction = null;
                        connection.Open();
                    }
                    return connection;
                }
            }
        }

        public SqlTransaction Transaction { get; set; }

        public void Dispose()
        {
            lock (this)
            {
                Transaction = null;
                connection?.Dispose();
                connection = null;
            }
        }
    }
}
