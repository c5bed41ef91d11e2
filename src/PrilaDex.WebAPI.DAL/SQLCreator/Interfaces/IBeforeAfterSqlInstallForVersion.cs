namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Moduł SQL wykonujący własne czynności przed i po instalacji skryptów danej wersji.
    /// </summary>
    public interface IBeforeAfterSqlInstallForVersion
    {
        void BeforeInstallForVersion(int version);

        void AfterInstallForVersion(int version);
    }
}
