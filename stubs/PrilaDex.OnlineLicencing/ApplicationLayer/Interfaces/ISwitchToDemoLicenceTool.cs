// Stand-in for PrilaDex.OnlineLicencing (licensing library): ISwitchToDemoLicenceTool (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ISwitchToDemoLicenceTool
    {
    }
}
