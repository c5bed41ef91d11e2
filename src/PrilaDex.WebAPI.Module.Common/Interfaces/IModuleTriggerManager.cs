namespace PrilaDex.WebAPI.Interfaces
{
    /// <summary>
    /// Włącza lub wyłącza triggery synchronizacji przyrostowej modułu (wywoływane przy aktualizacji bazy).
    /// </summary>
    public interface IModuleTriggerManager
    {
        void EnableDisableTriggers();
    }
}
