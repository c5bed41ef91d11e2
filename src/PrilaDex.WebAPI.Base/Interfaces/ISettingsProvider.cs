/*
 * Contract for reading configuration by key, either globally or within a named module. Values come
 * back as strings, lists, numbers, dates, booleans or generic types. It also gives user data, the
 * count of registered users and feature-flag data.
 */
using System;
using System.Collections.Generic;

using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    public interface ISettingsProvider
    {
        List<string> GetList(string key);

        string GetString(string key);

        string GetString(string module, string key);

        int GetInt(string key, int? defaultValue = null);

        int GetInt(string module, string key, int? defaultValue = null);

        decimal GetDecimal(string key, decimal? defaultValue = null);

        decimal GetDecimal(string module, string key, decimal? defaultValue = null);

        DateTime GetDateTime(string key, DateTime? defaultValue = null);

        DateTime GetDateTime(string module, string key, DateTime? defaultValue = null);

        bool GetBool(string key, bool? defaultValue = null);

        bool GetBool(string module, string key, bool? defaultValue = null);

        /// <summary>
        /// The Try variants report a missing key through the bool result instead of through a
        /// value.
        /// </summary>
        bool TryGetString(string key, out string value);

        bool TryGetString(string module, string key, out string value);

        List<UserInformation> GetUserInformations(string module);

        int GetNumberOfRegisteredUsers(string module);

        List<FeatureFlag> GetFeatureFlagsConfiguration();

        /// <summary>
        /// GetValue takes the key before the module, the reverse order of the other two-argument
        /// overloads.
        /// </summary>
        T GetValue<T>(string key, string module);

        IEnumerable<(string key, T value)> GetModuleValues<T>(string module);
    }
}
