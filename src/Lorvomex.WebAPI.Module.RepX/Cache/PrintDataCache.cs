/*
 * Holds PrintData in a thread-safe in-memory map keyed by Guid until Unregister removes it.
 * Entries never expire on their own.
 */
using System;
using System.Collections.Concurrent;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;

namespace Lorvomex.WebAPI.Module.RepX.Cache
{
    public class PrintDataCache: IPrintDataCache
    {
        private ConcurrentDictionary<Guid, PrintData> printDataCollection = new ConcurrentDictionary<Guid, PrintData>();
        
        public void Register(Guid id, PrintData data )
        {
            // TryAdd keeps the first data registered under an id, so a second Register with the
            // same id is ignored.
            this.printDataCollection.TryAdd(id, data);
        }
        
        public bool TryGet(Guid id, out PrintData data)
        {
            return this.printDataCollection.TryGetValue(id, out data);
        }

        public void Unregister(Guid id)
        {
            this.printDataCollection.TryRemove(id, out _);
        }
    }
}
