using PrilaDex.WebAPI.Interfaces;

namespace PrilaDex.WebAPI.Managers
{
    /// <summary>
    /// Holds a settable debug flag that starts as false on construction.
    /// </summary>
    public class DebuggableManager : IDebuggableManager
    {
        public DebuggableManager()
        {
            IsDebug = false;
        }

        public bool IsDebug { get; set; }
    }
}
