// Stand-in for the ERP "Handel" COM object CFunkcja, KSeF part (PrilaDex.HMF.Objects); the ERP program that builds the KSeF XML is not here.
namespace PrilaDex.HMF.Objects
{
    public partial class CFunkcja
    {
        /// <summary>Generuje XML KSeF dokumentu i zapisuje go w bazie. Zwraca 0 gdy wygenerowano, inaczej kod błędu (komunikat w Komunikaty).</summary>
        public int GenerateKsefXml(int documentId, int flags)
        {
            factory.Komunikaty.Dodaj(1, 3101, $"Nie można wygenerować XML KSeF dokumentu o id {documentId}: program Handel nie jest dostępny.");
            return 3101;
        }
    }
}
