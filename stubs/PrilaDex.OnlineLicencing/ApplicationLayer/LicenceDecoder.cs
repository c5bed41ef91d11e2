// Stand-in for PrilaDex.OnlineLicencing (licensing library): LicenceDecoder. The maker's licence format and signature
// keys are not here, so no stored licence can be checked: every one is refused (no licence).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class LicenceDecoder : ILicenceDecoder
    {
        public string Decode(string storedLicence) => null;
    }
}
