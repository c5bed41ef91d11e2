/*
 * Pairs an assembly with the IApiModule that describes the module it holds.
 */
using System.Reflection;
using PrilaDex.WebAPI.Core.Interfaces;

namespace PrilaDex.WebAPI.Core.Objects
{
    /// <summary>
    /// As a struct, reading it from a List yields a copy, so field writes made on that copy do not
    /// reach the stored entry.
    /// </summary>
    public struct LoadedModule
    {
        public Assembly Assembly;
        public IApiModule Description;
    }
}
