using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects
{
    /// <summary>
    /// Aspekty (rozksięgowania) pozycji dokumentu
    /// </summary>
    public class AspectDocument
    {
        public int Id { get; set; }
        public List<AspectPosition> Positions { get; set; }
    }
}
