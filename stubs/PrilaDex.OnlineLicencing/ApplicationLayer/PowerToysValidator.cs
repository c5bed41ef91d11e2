// Stand-in for PrilaDex.OnlineLicencing (licensing library): PowerToysValidator (only registered by the project); the maker's service tools are never present here.
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class PowerToysValidator : IPowerToysValidator
    {
        public bool IsValid() => false;
    }
}
