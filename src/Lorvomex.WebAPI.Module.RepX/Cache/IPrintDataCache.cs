/*
 * Contract for storing, reading and removing PrintData by Guid, with TryGet reporting presence.
 */
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using System;

namespace Lorvomex.WebAPI.Module.RepX.Cache
{
    public interface IPrintDataCache
    {
        void Register(Guid id, PrintData data);

        bool TryGet(Guid id, out PrintData data);

        void Unregister(Guid id);
    }
}
