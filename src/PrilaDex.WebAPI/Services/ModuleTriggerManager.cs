/*
 * Base for module classes that switch a module's database sync triggers on or off together,
 * according to a boolean setting.
 */
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using System;

namespace PrilaDex.WebAPI.Services
{
    public abstract class ModuleTriggerManager
    {
        private readonly Lazy<ITriggersManager> triggersManager;
        private readonly ISettingsProvider settingsProvider;

        public ModuleTriggerManager(Lazy<ITriggersManager> triggersManager, ISettingsProvider settingsProvider)
        {
            this.triggersManager = triggersManager;
            this.settingsProvider = settingsProvider;
        }

        /// <summary>
        /// T must be an enum whose members name triggers and carry SyncTriggerAttribute with schema
        /// and table; Enum.GetValues throws for a non-enum T. The setting is read once, so either
        /// every member is enabled or every member is disabled. The trigger manager is created only
        /// on first use.
        /// </summary>
        protected void enableDisableTriggers<T>(string key, string module, bool defaultValue)
        {
            var triggers = Enum.GetValues(typeof(T));
            if (settingsProvider.GetBool(key, module, defaultValue))
            {
                foreach (var value in triggers)
                {
                    SyncTriggerAttribute attr = ((Enum)value).GetAttribute<SyncTriggerAttribute>();
                    triggersManager.Value.EnableTrigger(value.ToString(), attr.SchemeName, attr.TableName);
                }
            }
            else
            {
                foreach (var value in triggers)
                {
                    SyncTriggerAttribute attr = ((Enum)value).GetAttribute<SyncTriggerAttribute>();
                    triggersManager.Value.DisableTrigger(value.ToString(), attr.SchemeName, attr.TableName);
                }
            }
        }
    }
}
