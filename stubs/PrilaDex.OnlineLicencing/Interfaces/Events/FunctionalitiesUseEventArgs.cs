// Stand-in for PrilaDex.OnlineLicencing (licensing library): arguments of the functionality-use events.
using System;

namespace PrilaDex.OnlineLicencing.Interfaces.Events
{
    public class FunctionalitiesUseEventArgs : EventArgs
    {
        public string ModuleCode { get; set; }
        public string FunctionalityCode { get; set; }
    }
}
