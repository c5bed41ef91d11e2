// Stand-in for PrilaDex.OnlineLicencing (licensing library): a named number of a functionality (e.g. AktywneSesjeUzytkownikow).
namespace PrilaDex.OnlineLicencing.Interfaces.Entities
{
    public class FunctionalityNumber
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
