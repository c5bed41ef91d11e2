/*
 * Switches the product module's sync triggers through the inherited ModuleTriggerManager helper,
 * which gets the lazily resolved triggers manager and the settings provider from the constructor.
 */
using System;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Module.Products.Services;
using PrilaDex.WebAPI.Services;

namespace PrilaDex.WebAPI.Module.Products.Services
{
    public class ProductTriggerManager : ModuleTriggerManager, IModuleTriggerManager
    {
        public ProductTriggerManager(Lazy<ITriggersManager> triggersManager, ISettingsProvider settingsProvider) 
            : base(triggersManager, settingsProvider) { }

        public void EnableDisableTriggers()
        {
            // Each of the three trigger types is passed with the "SNC" argument, its own name and
            // false, in this fixed order.
            enableDisableTriggers<ProductSyncTrigger>("SNC", "Product", false);
            enableDisableTriggers<Product_BasePricesSyncTrigger>("SNC", "Product_BasePrices", false);
            enableDisableTriggers<Product_DimensionsSyncTrigger>("SNC", "Product_Dimensions", false);
        }
    }
}
