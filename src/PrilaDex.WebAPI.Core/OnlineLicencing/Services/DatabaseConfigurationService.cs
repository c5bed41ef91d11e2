/*
 * Serves configuration values read through the base reader, caching the loaded dictionary and
 * reloading it at most once every five minutes. Reloads happen inside GetConfigurationDictionary
 * under a lock, and the first dictionary it produces is kept as a fixed initial snapshot that
 * GetInitialConfigurationValue reads. Writing and clearing values are not supported.
 */
using System;
using System.Collections.Generic;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.WebAPI.Core.OnlineLicencing.Repositories;
using PrilaDex.WebAPI.OnlineLicencing;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Services
{
	internal class DatabaseConfigurationService :
		DatabaseConfigurationReader,
		IDatabaseConfigurationService
	{
		/// <summary>
		/// Assigned only while still null, so once set it keeps the first dictionary loaded even as
		/// later refreshes replace the current one.
		/// </summary>
		private Dictionary<string, object> _initialConfigurationDictionary;
		private Dictionary<string, object> _currentConfigurationDictionary;
		private readonly object _lock = new object();
		/// <summary>
		/// MinValue makes the first call to GetConfigurationDictionary always load from the base
		/// reader.
		/// </summary>
		private DateTime _configurationRefreshDate = DateTime.MinValue;
		private TimeSpan _configurationRefreshInterval = TimeSpan.FromMinutes(5);

		public DatabaseConfigurationService(ICryptographyService cryptographyService, IConnectionStringProvider connectionStringProvider)
			: base(cryptographyService, connectionStringProvider)
		{
		}

		public void ClearConfigurationValue(string key)
		{
			// Not implemented because configuration refreshing has been added and can't write to table
			throw new NotSupportedException();
		}

		public T GetInitialConfigurationValue<T>(string key)
		{
			// This null check runs outside the lock; the load itself takes the lock, and any
			// exception from the base reader reaches the caller.
			if (_initialConfigurationDictionary == null)
			{
				GetConfigurationDictionary();
			}

			// A key that is missing, or whose value is not a T, gives default(T), so a stored long
			// read as int returns 0.
			if (_initialConfigurationDictionary.TryGetValue(key, out object value) && value is T resultValue)
			{
				return resultValue;
			}

			return default;
		}
		
		protected override Dictionary<string, object> GetConfigurationDictionary()
		{
			lock (_lock)
			{
				// For example, after a load at 10:00, calls before 10:05 return the cached
				// dictionary and the first call after 10:05 reloads.
				if (_configurationRefreshDate.Add(_configurationRefreshInterval) < DateTime.Now)
				{
					try
					{
						_currentConfigurationDictionary = base.GetConfigurationDictionary();
					}
					catch
					{
						// The refresh date is left unchanged on failure, so the next call tries
						// the load again.
						_currentConfigurationDictionary = null;
						throw;
					}
					_configurationRefreshDate = DateTime.Now;

					if (_initialConfigurationDictionary == null)
					{
						// If the base reader returned null, one new empty dictionary becomes both
						// the current and the initial one.
						_initialConfigurationDictionary = _currentConfigurationDictionary ?? (_currentConfigurationDictionary = new Dictionary<string, object>());
					}
				}

				return _currentConfigurationDictionary;
			}
		}

		public void SetConfigurationValue<T>(string key, T value)
		{
			// Not implemented because configuration refreshing has been added and can't write to table
			throw new NotSupportedException();
		}
	}
}
