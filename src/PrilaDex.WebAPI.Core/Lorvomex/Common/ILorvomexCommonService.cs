/*
 * Opens and closes a session, and each call reports its outcome as an IResult.
 */
using Lorvomex.Common.Defs;

namespace PrilaDex.WebAPI.Core.Lorvomex.Common
{
    public interface ILorvomexCommonService
    {
        IResult CloseSession();
        IResult InitializeSession();
    }
}
