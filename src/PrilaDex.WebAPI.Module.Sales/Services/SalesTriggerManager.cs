using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Services;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
    /// <summary>
    /// Class manages Invoices triggers - their create, enabling, disabling and ensures that they are present in database.
    /// </summary>
    public class SalesTriggerManager : ModuleTriggerManager, IModuleTriggerManager
    {
        #region Properities

        /// <summary>
        /// Triggers scanning the Sale table into ObjectQueue. Both members carry identical
        /// SyncTrigger arguments and differ only in name.
        /// </summary>
        internal enum SaleSyncTrigger
        {
            [SyncTrigger("HM", "HM.DK")]
            WS_DKLogs_AD,

            [SyncTrigger("HM", "HM.DK")]
            WS_DKLogs_AIU,
        }
        /// <summary>
        /// Triggers scaning Sales_MainDimensions table into ObjectQueue 
        /// </summary>
        internal enum Sale_MainDimensionsSyncTrigger
        {
            [SyncTrigger("SSCommon", "SSCommon.HMF_SalesInvoiceClassification")]
            WS_SICLogs_AIU,
        }

        /// <summary>
        /// Triggers scaning Sale_PositionDimensions table into ObjectQueue 
        /// </summary>
        internal enum Sale_PositionDimensionsSyncTrigger
        {
            [SyncTrigger("SSCommon", "SSCommon.HMF_SalesInvoicePositionClassification")]
            WS_SRCLogs_AIU,
        }

        /// <summary>
        /// Triggers scaning Sale_Positions table into ObjectQueue 
        /// </summary>
        internal enum Sale_PositionsSyncTrigger
        {
            [SyncTrigger("HM", "HM.DP")]
            WS_DPLogs_AD,

            [SyncTrigger("HM", "HM.DP")]
            WS_DPLogs_AIU,
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesTriggerManager"/> class.
        /// </summary>
        /// <param name="triggersManager">The triggers manager.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        public SalesTriggerManager(
            Lazy<ITriggersManager> triggersManager,
            ISettingsProvider settingsProvider
            ) : base(triggersManager, settingsProvider)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Enables and disables proper triggers regarding passed parameters with database.
        /// </summary>
        public void EnableDisableTriggers()
        {           
            // Each call pairs a trigger enum with the table its summary names, using the same
            // "SNC" and false arguments throughout. Keep the enum and the table name matched when
            // adding another set, or the triggers will be handled against the wrong table.
            base.enableDisableTriggers<SaleSyncTrigger>("SNC", "Sale", false);
            base.enableDisableTriggers<Sale_PositionsSyncTrigger>("SNC", "Sale_Positions", false);
            base.enableDisableTriggers<Sale_MainDimensionsSyncTrigger>("SNC", "Sale_MainDimensions", false);
            base.enableDisableTriggers<Sale_PositionDimensionsSyncTrigger>("SNC", "Sale_PositionDimensions", false);
        }
        #endregion

       
    }
}
