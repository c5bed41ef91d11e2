/*
 * Turns the price-list sync triggers on or off through the shared trigger logic in the base class.
 * EnableDisableTriggers makes three calls, one for each table name. Each call passes one of the
 * nested enums as the type argument, along with the same first string and a false flag.
 */
using System;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.DAL.SQLCreator;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Services;
using PrilaDex.WebAPI.Base.Interfaces;

namespace PrilaDex.WebAPI.Module.Products.Services
{
    public class PriceListTriggerManager : ModuleTriggerManager , IModuleTriggerManager
    {
        public PriceListTriggerManager(Lazy<ITriggersManager> triggersManager, ISettingsProvider settingsProvider)
            : base(triggersManager, settingsProvider)
        { }

        public void EnableDisableTriggers()
        {
            base.enableDisableTriggers<PriceListSyncTrigger>("SNC", "PriceList", false);
            base.enableDisableTriggers<PriceList_ValuesSyncTrigger>("SNC", "PriceList_Values", false);
            base.enableDisableTriggers<PriceList_RelationsSyncTrigger>("SNC", "PriceList_Relations", false);

        }

        /// <summary>
        /// Each nested enum holds two trigger members with identical SyncTrigger arguments. Only
        /// the suffix of the member name differs.
        /// </summary>
        internal enum PriceListSyncTrigger
        {
            [SyncTrigger("HM", "HM.CK")]
            WS_CKLogs_AD,
            [SyncTrigger("HM", "HM.CK")]
            WS_CKLogs_AIU
        }

        internal enum PriceList_RelationsSyncTrigger
        {
            [SyncTrigger("HM", "HM.KP")]
            WS_CKKPLogs_AD,
            [SyncTrigger("HM", "HM.KP")]
            WS_CKKPLogs_AIU
        }

        internal enum PriceList_ValuesSyncTrigger
        {
            [SyncTrigger("HM", "HM.CN")]
            WS_CKCNLogs_AD,
            [SyncTrigger("HM", "HM.CN")]
            WS_CKCNLogs_AIU
        }
    }
}
