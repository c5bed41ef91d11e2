/*
 * Callback signature that receives only a session's GUID.
 */
using System;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    public delegate void SessionDelegate(Guid sessionGuid);
}
