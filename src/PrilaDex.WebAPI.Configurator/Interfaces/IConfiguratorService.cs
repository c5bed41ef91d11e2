using System.Collections.Generic;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Configurator.Models;
using PrilaDex.WebAPI.XmlConfig.Objects;

namespace PrilaDex.WebAPI.Configurator.Interfaces
{
    /// <summary>
    /// Odczyt i budowa ustawień pliku WebAPI.config
    /// </summary>
    public interface IConfiguratorService
    {
        /// <summary>
        /// root is passed by ref, so an implementation may replace the instance; callers should go
        /// on using their variable after the call.
        /// </summary>
        void AddMainSettings(ref RootElement root, string key, string val);

        void AddModuleSettings(ref RootElement root, string module, string key, string val);

        /// <summary>
        /// Limited to value types; strings use the separate overload because string is not a
        /// struct.
        /// </summary>
        T GetMainSettings<T>(ref RootElement root, string key, T defaultValue = default) where T : struct;

        string GetMainSettings(ref RootElement root, string key, string defaultValue = null);

        T GetModuleSettings<T>(ref RootElement root, string module, string key, T defaultValue = default) where T : struct;

        string GetModuleSettings(ref RootElement root, string module, string key, string defaultValue = null);

        void AddMultiUser(ref RootElement root, string module, string login, string password, string token, int instanceNumber);

        /// <summary>
        /// Both experimental-feature methods take root by value, so they can change the element's
        /// contents but cannot replace it.
        /// </summary>
        void AddExperimentalFeatures(RootElement root, List<FeatureFlag> experimentalFeatures);

        List<EndpointModel> GetEndpoints(ref RootElement root);

        /// <summary>
        /// Users for Handel and FK are kept as separate lists.
        /// </summary>
        List<MultiUserModel> GetMultiUserHm(ref RootElement root);

        List<MultiUserModel> GetMultiUserFk(ref RootElement root);

        List<FeatureFlag> GetExperimentalFeatures(RootElement root);
    }
}
