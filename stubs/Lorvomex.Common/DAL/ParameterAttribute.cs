// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.DAL.ParameterAttribute (name of a DAL plugin parameter).
using System;

namespace Lorvomex.Common.DAL
{
    public class ParameterAttribute : Attribute
    {
        public ParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
