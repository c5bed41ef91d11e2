// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Defs.CParamValidator.
namespace Lorvomex.Common.Defs
{
    public class CParamValidator
    {
        public CParamValidator(string name, object value, bool valid)
        {
            Name = name;
            Value = value;
            Valid = valid;
        }

        public string Name { get; }
        public object Value { get; }
        public bool Valid { get; }
    }
}
