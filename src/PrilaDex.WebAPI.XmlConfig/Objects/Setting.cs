namespace PrilaDex.WebAPI.XmlConfig.Objects
{
    /// <summary>
    /// Ustawienie zapisywane przez konfigurator.
    /// </summary>
    public class Setting : SettingBase
    {
    }
}
