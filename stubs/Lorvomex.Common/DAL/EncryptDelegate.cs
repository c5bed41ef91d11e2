// Stand-in for Lorvomex Common (ERP platform): the callback that encrypts a DAL plugin parameter.
using Lorvomex.Common.Defs;

namespace Lorvomex.Common.DAL
{
    public delegate IResult EncryptDelegate(string toCode, out string coded);
}
