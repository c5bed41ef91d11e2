// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.DAL.DALPluginParameterHolder.
namespace Lorvomex.Common.DAL
{
    public class DALPluginParameterHolder
    {
        public object Value { get; set; }
        public ParameterAttribute ParameterAttribute { get; set; }
    }
}
