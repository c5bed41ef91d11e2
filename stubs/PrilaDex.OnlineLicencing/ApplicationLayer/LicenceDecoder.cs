// Stand-in for PrilaDex.OnlineLicencing (licensing library): LicenceDecoder (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class LicenceDecoder : ILicenceDecoder
    {
    }
}
