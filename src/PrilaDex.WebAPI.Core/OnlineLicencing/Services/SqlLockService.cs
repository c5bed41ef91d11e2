/*
 * Lets each resource be held up to a limit of times at once in SQL Server: every hold is a
 * session-owned sp_getapplock on the resource id with a number appended. All locks live on one
 * SqlConnection with pooling off, so they last exactly as long as that session. A semaphore with
 * one slot serialises every use of the connection, including the five-minute keep-alive ping
 * started after the first successful open. The connection opens lazily, and after connection
 * errors it is replaced and ConnectionRestored is raised, since a fresh session holds none of the
 * earlier locks.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Models;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;



namespace PrilaDex.WebAPI.Core.OnlineLicencing.Services
{
	

	public class SqlLockService : ILockFunctionalityService, ILockService, IDisposable
	{
		private readonly string _connectionString;
		/// <summary>
		/// Created or replaced only by TryReconnect; null until the first call that needs the
		/// database.
		/// </summary>
		private SqlConnection _connection;
		private bool _disposed = false;
		private readonly ILogger _logger;
		private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
		/// <summary>
		/// One slot, so public operations and the keep-alive ping never run commands on the
		/// connection at the same time; it is not reentrant, hence the release-and-rewait around
		/// the retries below.
		/// </summary>
		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
		private bool _keepAliveStarted = false;
		private readonly object _connectionLock = new object();
		/// <summary>
		/// Makes EnsureConnection log the "initial connection" error for the first failed attempt
		/// only.
		/// </summary>
		private bool _initialConnectionAttempted = false;

		
		public SqlLockService(IConnectionStringProvider connectionStringProvider, ILogger logger)
		{
			_logger = logger;
			// Pooling is turned off so that disposing the connection really ends the server
			// session, and with it every session-owned app lock taken on it.
			var builder = new SqlConnectionStringBuilder(connectionStringProvider.ConnectionString)
			{
				Pooling = false, //close session when connection is closed
				ConnectTimeout = 30
			};
			_connectionString = builder.ConnectionString;
		}

		// events
		public event EventHandler<ConnectionRestoredEventArgs> ConnectionRestored;
		/// <summary>
		/// Started once by TryReconnect and runs in the background until the token is cancelled;
		/// cancellation makes Task.Delay or WaitAsync throw, which ends the discarded task.
		/// </summary>
		private void KeepAlive()
		{
			_ = Task.Run(async () =>
			{
				while (!_cancellationTokenSource.IsCancellationRequested)
				{
					// Oczekiwanie przez 5 minut lub do momentu anulowania
					await Task.Delay(TimeSpan.FromMinutes(5), _cancellationTokenSource.Token);
					if (_disposed)
						return;

					// Taken after the delay so the ping waits for any lock operation in progress.
					await _semaphore.WaitAsync(_cancellationTokenSource.Token).ConfigureAwait(false);

					try
					{
						using var cmd = _connection.CreateCommand();
						cmd.CommandText = "SELECT 1";
						cmd.CommandType = CommandType.Text;
						// The trivial query keeps the session in use; if it fails, the connection
						// is replaced here under the semaphore.
						await cmd.ExecuteNonQueryAsync(_cancellationTokenSource.Token).ConfigureAwait(false);
					}
					catch (Exception ex)
					{
						_logger.LogError(ex, "KeepAlive error");
						if (TryReconnect())
						{
							_logger.LogWarning("Połączenie blokad zostało ponownie nawiązane po niepowodzeniu KeepAlive.");
						}
					}
					finally
					{
						_semaphore.Release();
					}
				}
			});
		}

		/// <summary>
		/// Returns true only when a new numbered lock was granted; false for bad input, no
		/// connection, the limit already reached or a refused lock.
		/// </summary>
		public bool LockResource(string resourceId, int limit)
		{
			_semaphore.Wait();

			try
			{
				if (string.IsNullOrEmpty(resourceId) || limit <= 0)
					return false;

				if (!EnsureConnection())
					return false;

				var lockstatus = GetLockStatusInternal(resourceId);
				// Example: resourceId "R" with holds R1 and R2 gives MaxLockNumber 2 and
				// LocksCount 2; limit 2 refuses, limit 3 goes on to request "R3".
				if (lockstatus == null || lockstatus.LocksCount >= limit)
					return false;

				var lockresourceNumber = lockstatus.MaxLockNumber + 1;

				using var command = _connection!.CreateCommand();
				// LockTimeout 0 makes the request fail at once instead of waiting when that name
				// is already held by another session.
				command.CommandText = "EXEC @lockResult = sp_getapplock @Resource = @ResourceName, @LockOwner = 'Session', @DbPrincipal = 'public', @LockMode = 'Exclusive', @LockTimeout = 0";
				command.Parameters.Add(new SqlParameter("ResourceName", resourceId + lockresourceNumber.ToString()));
				var lockResultParam = new SqlParameter("lockResult", SqlDbType.Int) { Direction = ParameterDirection.Output };
				command.Parameters.Add(lockResultParam);
				command.CommandType = CommandType.Text;

				try
				{
					command.ExecuteNonQuery();

					int result = (int)lockResultParam.Value;

					// sp_getapplock returns 0 or 1 when granted and a negative code otherwise.
					if (result < 0)
					{
						_logger.LogError("Nie udało się założyć blokady na zasób:" + resourceId);
					}
					return result >= 0;
				}
				catch (SqlException ex)
				{
					if (HandleConnectionException(ex))
					{
						// Jeżeli błąd dotyczył połączenia i udało się je przywrócić, próbuj ponownie
						_semaphore.Release();
						// The semaphore is released so the recursive call can take it, then taken
						// again so the outer finally's release stays balanced.
						try { return LockResource(resourceId, limit); } finally { _semaphore.Wait(); }
					}

					_logger.LogError(ex, $"Błąd podczas zakładania blokady na zasób:{resourceId}");
					return false;
				}
			}
			finally
			{
				_semaphore.Release();
			}
		}

		/// <summary>
		/// Releases the highest-numbered hold that this session can release, searching downward
		/// from MaxLockNumber.
		/// </summary>
		public bool UnlockResource(string resourceId, int limit)
		{
			_semaphore.Wait();

			try
			{
				if (string.IsNullOrEmpty(resourceId) || limit <= 0)
					return false;

				if (!EnsureConnection())
					return false;
				
				var lockstatus = GetLockStatusInternal(resourceId);
				if (lockstatus == null)
					return false;

				var maxLockResourceIndex = lockstatus.MaxLockNumber;

				int lockResult;
				try
				{
					// Example: MaxLockNumber 3 with "R3" held by another session: releasing "R3"
					// throws and is mapped to -1, so "R2" is tried next, and so on down to "R0".
					do
					{
						try
						{
							var lockResultParam = new SqlParameter("lockResult", SqlDbType.Int) { Direction = ParameterDirection.Output };
							using var command = _connection!.CreateCommand();
							command.CommandText = "EXEC @lockResult = sp_releaseapplock @Resource = @ResourceName, @LockOwner = 'Session', @DbPrincipal = 'public'";
							command.Parameters.Add(new SqlParameter("ResourceName", resourceId + maxLockResourceIndex.ToString()));
							command.Parameters.Add(lockResultParam);
							command.CommandType = CommandType.Text;
							command.ExecuteNonQuery();

							lockResult = (int)lockResultParam.Value;
						}
						catch (SqlException)
						{
							// Brak blokady na danym numerze - obniż indeks i spróbuj ponownie
							lockResult = -1;
						}

						if (lockResult >= 0)
							break;

					} while (--maxLockResourceIndex >= 0);

					// Having nothing left to release counts as success, so repeated unlocks return
					// true.
					if(lockResult < 0 && maxLockResourceIndex < 0)
					{
						// Jeśli lockResult nadal < 0, to nie udało się zdjąć żadnej blokady
						_logger.LogWarning("Nie znaleziono żadnej blokady do zwolnienia dla zasobu:" + resourceId);
						return true;
					}
					if (lockResult < 0)
					{
						_logger.LogError($"Nie udało się zdjąć blokady z zasobu:" + resourceId);
					}
					return lockResult >= 0;
				}
				catch (SqlException ex)
				{
					if (HandleConnectionException(ex))
					{
						// Jeżeli błąd dotyczył połączenia i udało się je przywrócić, próbuj ponownie
						_semaphore.Release();
						// Same release-and-rewait around the recursive retry as in LockResource.
						try { return UnlockResource(resourceId, limit); } finally { _semaphore.Wait(); }
					}

					_logger.LogError(ex, $"Błąd podczas zdejmowania blokady z zasobu:" + resourceId);
					return false;
				}
			}
			finally
			{
				_semaphore.Release();
			}
		}
		/// <summary>
		/// Returns null only when no connection can be made.
		/// </summary>
		public LockStatus GetLockStatus(string resourceId)
		{
			_semaphore.Wait();

			try
			{
				if (!EnsureConnection())
					return null;
				return GetLockStatusInternal(resourceId);
			}
			finally
			{
				_semaphore.Release();
			}
		}

		public async Task<LockStatus> GetLockStatusAsync(string resourceId)
		{
			await _semaphore.WaitAsync().ConfigureAwait(false);

			try
			{
				if (!EnsureConnection())
					return null;
				// Uses the service-wide token, so disposal cancels a pending status query.
				return await GetLockStatusInternalAsync(resourceId, _cancellationTokenSource.Token).ConfigureAwait(false);
			}
			finally
			{
				_semaphore.Release();
			}
		}

		/// <summary>
		/// Order matters: cancel first so the keep-alive stops waiting, then take the semaphore so
		/// any running operation finishes before the connection, and with it every held lock, is
		/// closed.
		/// </summary>
		public void Dispose()
		{
			if (_disposed)
				return;

			_disposed = true;

			try
			{
				_cancellationTokenSource.Cancel();

				_semaphore.Wait();

				_connection?.Dispose();
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Error disposing SqlLockService.");
			}
			finally
			{
				// The semaphore is disposed while still taken rather than released.
				_semaphore.Dispose();
				_cancellationTokenSource.Dispose();
			}
		}

		/// <summary>
		/// Counts granted session-owned application locks in the current database whose description
		/// contains resourceId, and reads each lock's number from the text between '[' and ']',
		/// skipping as many characters as the fixed prefix literal in the query. MaxLockNumber is 0
		/// when none match.
		/// </summary>
		private LockStatus GetLockStatusInternal(string resourceId)
		{
			var maxLockNumberParam = new SqlParameter("maxLockNumber", SqlDbType.Int) { Direction = ParameterDirection.Output };
			var locksContParam = new SqlParameter("locksCont", SqlDbType.Int) { Direction = ParameterDirection.Output };
			using var command = _connection.CreateCommand();
			command.CommandText = @"SELECT
                 @maxLockNumber = ISNULL(MAX(CAST(SUBSTRING(resource_description, 
                            CHARINDEX('[', resource_description) + 1 + LEN('WAHMainWebApiLICENCE'),  
                        CHARINDEX(']', resource_description) - CHARINDEX('[', resource_description) - LEN('WAHMainWebApiLICENCE') - 1) AS INT)), 0),
    @locksCont = COUNT(*)
            FROM 
                sys.dm_tran_locks 
            WHERE 
                resource_database_id = DB_ID() AND 
                resource_type = 'APPLICATION' AND 
                request_type = 'LOCK' AND 
                request_owner_type = 'SESSION' AND 
                request_status = 'GRANT' AND
                resource_description LIKE @resourceName";
			command.CommandType = CommandType.Text;
			// The id goes in as a parameter, but wrapping it in '%' makes the match a substring
			// test, so "R" also counts locks of any longer id containing "R".
			command.Parameters.Add(new SqlParameter("resourceName", "%" + resourceId + "%"));
			command.Parameters.Add(maxLockNumberParam);
			command.Parameters.Add(locksContParam);

			command.ExecuteNonQuery();

			return new LockStatus
			{
				ResourceId = resourceId,
				MaxLockNumber = maxLockNumberParam.Value != DBNull.Value ? (int)maxLockNumberParam.Value : 0,
				LocksCount = locksContParam.Value != DBNull.Value ? (int)locksContParam.Value : 0
			};

		}


		/// <summary>
		/// Same query and result as GetLockStatusInternal, but awaited and cancellable.
		/// </summary>
		private async Task<LockStatus> GetLockStatusInternalAsync(string resourceId, CancellationToken cancellationToken)
		{
			var maxLockNumberParam = new SqlParameter("maxLockNumber", SqlDbType.Int) { Direction = ParameterDirection.Output };
			var locksContParam = new SqlParameter("locksCont", SqlDbType.Int) { Direction = ParameterDirection.Output };
			using var cmd = _connection.CreateCommand();
			cmd.CommandText = @"SELECT @maxLockNumber = ISNULL(MAX(CAST(SUBSTRING(resource_description, 
                       CHARINDEX('[', resource_description) + 1 + LEN('WAHMainWebApiLICENCE'), 
                       CHARINDEX(']', resource_description) - CHARINDEX('[', resource_description) - LEN('WAHMainWebApiLICENCE') - 1) 
                       AS INT)), 0),
           @locksCont = COUNT(*)
            FROM sys.dm_tran_locks 
            WHERE resource_database_id = DB_ID() 
              AND resource_type = 'APPLICATION' 
              AND request_type = 'LOCK' 
              AND request_owner_type = 'SESSION' 
              AND request_status = 'GRANT' 
              AND resource_description LIKE @resourceName";
			cmd.CommandType = CommandType.Text;
			cmd.Parameters.Add(new SqlParameter("resourceName", "%" + resourceId + "%"));
			cmd.Parameters.Add(maxLockNumberParam);
			cmd.Parameters.Add(locksContParam);

			await cmd.ExecuteNonQueryAsync(cancellationToken).ConfigureAwait(false);

			return new LockStatus
			{
				ResourceId = resourceId,
				MaxLockNumber = maxLockNumberParam.Value != DBNull.Value ? (int)maxLockNumberParam.Value : 0,
				LocksCount = locksContParam.Value != DBNull.Value ? (int)locksContParam.Value : 0
			};
		}

		private bool EnsureConnection()
		{
			// Only an open connection is reused; a closed or broken one is replaced.
			if (_connection != null && _connection.State == ConnectionState.Open)
				return true;

			bool connected = TryReconnect();

			if (!_initialConnectionAttempted && !connected)
				_logger?.LogError("Nie udało się nawiązać początkowego połączenia z bazą licencji.");

			_initialConnectionAttempted = true;

			return connected;
		}


		/// <summary>
		/// Any SqlException is handled as a possible connection loss: the error is logged and a
		/// reconnect is tried; true means the caller may retry.
		/// </summary>
		private bool HandleConnectionException(Exception ex)
		{
			_logger.LogError(ex, "Błąd połączenia podczas operacji blokady.");
			return TryReconnect();
		}

		private bool TryReconnect()
		{
			try
			{
				// The lock only covers replacing the connection object; callers already hold the
				// semaphore, except KeepAlive, which holds it as well.
				lock (_connectionLock)
				{
					_connection?.Dispose();
					_connection = new SqlConnection(_connectionString);
					_connection.Open();
				}
                // The first successful open starts the keep-alive; later reconnects reuse the same
                // loop.
                if (!_keepAliveStarted)
				{
					_keepAliveStarted = true;
					KeepAlive();
				}

				// Raised after every successful open, including the first; IsFullReset tells
				// handlers that locks from the previous session are gone.
				ConnectionRestored?.Invoke(this, new ConnectionRestoredEventArgs { IsFullReset = true });

				return true;
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Nie udało się przywrócić połączenia z bazą licencji.");
				return false;
			}
		}
	}



}
