// Stand-in for Asp.Versioning.WebApi's ControllerNameAttribute (the package is not served).
namespace Asp.Versioning
{
    using System;

    /// <summary>Name of the controller independent of its class name (same-named controllers of different API versions).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ControllerNameAttribute : Attribute
    {
        public ControllerNameAttribute(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Name { get; }
    }
}
