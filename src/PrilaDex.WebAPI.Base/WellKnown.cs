/*
 * Shared string constants: module names, licence codes, a key for active user sessions, and
 * identifier strings grouped under WAH and FKF prefixes.
 */
namespace PrilaDex.WebAPI.Base
{
    public static class WellKnown
    {
        /// <summary>
        /// nameof makes each of these three constants equal to its own identifier, so Common holds
        /// the string Common.
        /// </summary>
        public const string Common = nameof(Common);

        public const string HMF = nameof(HMF);

        public const string FKF = nameof(FKF);

        /// <summary>
        /// Licence codes are short values, separate from the module-name constants above.
        /// </summary>
        public const string HMLicenseCode = @"WAH";

        public const string FKFLicenseCode = @"WAF";

        public const string MainFunctionalityCode = @"Main";

        public const string AvailableInstancesKey = @"AktywneSesjeUzytkownikow";

        public const string WAH_Kontrahenci = @"WAH_Kontrahenci";

        public const string WAH_Towary = @"WAH_Towary";

        public const string WAH_Zmo = @"WAH_Zmo";
        
        public const string WAH_Platnosci = @"WAH_Platnosci";

        public const string WAH_StanyMagazynowe = @"WAH_StanyMagazynowe";

        public const string WAH_DkMg = @"WAH_DkMg";

        public const string WAH_DkSp = @"WAH_DkSp";

        public const string WAH_DkZk = @"WAH_DkZk";

        public const string WAH_Zmw = @"WAH_Zmw";

        public const string WAH_Rezerwacje = @"WAH_Rezerwacje";

        public const string Rachunki_Bankowe = @"Rachunki_Bankowe";

        public const string Slowniki = @"Slowniki";

        public const string Develogic = @"Develogic";

        public const string B2BCStore = @"B2BCStore";

        public const string OSS = @"OSS";

        public const string RepX = @"RepX";

        /// <summary>
        /// FKF_ constants drop the prefix in their values, so FKF_Kontrahenci holds Kontrahenci,
        /// while WAH_ constants keep it. Code that compares values must use the constant, not the
        /// member name.
        /// </summary>
        public const string FKF_Kontrahenci = @"Kontrahenci";

        public const string FKF_Pracownicy = @"Pracownicy";

        public const string FKF_Plan_Kont = @"Plan_Kont";

        public const string FKF_Dokumenty = @"Dokumenty";

        public const string FKF_Rozrachunki = @"Rozrachunki";

        public const string FKF_Wymiary = @"Wymiary";

        public const string Authorization = @"Authorization";
    }
}
