// Stand-in for PrilaDex.OnlineLicencing (licensing library): ILicenceDecoder, decoding of a stored licence.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicenceDecoder
    {
        /// <summary>Licence XML of a stored licence whose signature holds, or null.</summary>
        string Decode(string storedLicence);
    }
}
