// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.DAL.DALPluginParameterHolderList.
using System.Collections.Generic;

namespace Lorvomex.Common.DAL
{
    public class DALPluginParameterHolderList : List<DALPluginParameterHolder>
    {
    }
}
