namespace PrilaDex.WebAPI.Configurator.Interfaces
{
    /// <summary>
    /// Domyślna lokalizacja folderu instalacji Lorvomex SERP
    /// </summary>
    public interface IHmInstallPath
    {
        /// <summary>
        /// Returns a path only; this contract does not promise that the folder exists.
        /// </summary>
        string Get();
    }
}
