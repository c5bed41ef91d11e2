namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Tworzenie (odtwarzanie) procedur składowanych i innych obiektów programowalnych ze skryptów modułów.
    /// </summary>
    public interface IProcedureCreator
    {
        /// <summary>
        /// Usuwa istniejący obiekt [schema].[name] i wykonuje skrypt tworzący go na nowo.
        /// </summary>
        void Create(string schema, string name, string script);

        /// <summary>Wykonuje skrypt (partie rozdzielone liniami GO).</summary>
        void Execute(string script);
    }
}
