// Stand-in for the ERP "Handel" COM object CFunduszPR (agricultural promotion fund) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Fundusz promocji produktów rolnych.
    /// </summary>
    public partial class CFunduszPR
    {
        public string kod { get; set; }
    }
}
