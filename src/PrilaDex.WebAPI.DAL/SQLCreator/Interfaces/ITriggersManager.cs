namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Włączanie i wyłączanie triggerów synchronizacji przyrostowej.
    /// </summary>
    public interface ITriggersManager
    {
        void EnableTrigger(string name, string scheme, string table);

        void DisableTrigger(string name, string scheme, string table);
    }
}
