// Stand-in for the ERP "Handel" COM object CFunduszePR (agricultural promotion funds) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Słownik funduszy promocji produktów rolnych.
    /// </summary>
    public partial class CFunduszePR
    {
        private readonly CHFactory factory;

        public CFunduszePR(CHFactory factory) { this.factory = factory; }

        public CFunduszPR Give(string kod) => factory.FunduszePR.FirstOrDefault(x => string.Equals(x.kod, kod, StringComparison.OrdinalIgnoreCase));
    }
}
