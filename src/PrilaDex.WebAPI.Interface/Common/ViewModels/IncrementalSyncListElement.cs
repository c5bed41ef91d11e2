/*
 * Generic incremental sync list entry: the record Id, when it changed, the change kind from
 * enumIncrementalSyncModifyType, and the payload of type T.
 */
using System;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Element listy synchronizacji przyrostowej.
    /// </summary>
    public class IncrementalSyncListElement<T>
    {
        public int Id { get; set; }
        public DateTime ModifiedAt { get; set; }
        public enumIncrementalSyncModifyType ModifyType { get; set; }
        public T Object { get; set; }
    }
}
