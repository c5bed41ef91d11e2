using System.Collections.Generic;
using PrilaDex.WebAPI.XmlConfig.Objects;

namespace PrilaDex.WebAPI.Base.Configurator
{
    /// <summary>
    /// Strona ustawień modułu (wtyczki) w konfiguratorze WebAPI
    /// </summary>
    public interface IConfiguratorSettingsPage
    {
        /// <summary>
        /// Wczytanie ustawień modułu z pliku konfiguracyjnego
        /// </summary>
        void Load(List<SettingBase> moduleSettings);

        /// <summary>
        /// Ustawienia modułu do zapisania w pliku konfiguracyjnym
        /// </summary>
        List<SettingBase> Save();

        /// <summary>
        /// Walidacja ustawień modułu
        /// </summary>
        bool Validate();

        /// <summary>
        /// Włączenie / wyłączenie edycji
        /// </summary>
        void Edit(bool mode);
    }
}
