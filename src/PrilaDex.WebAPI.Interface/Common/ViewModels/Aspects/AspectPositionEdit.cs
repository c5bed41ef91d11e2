using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects
{
    /// <summary>
    /// Zmiana rozksięgowań pozycji (wartości podziału wg SplitValueType)
    /// </summary>
    public class AspectPositionEdit
    {
        public int Id { get; set; }
        public enumSplitValueType SplitValueType { get; set; }
        public List<AspectSplit> Splits { get; set; }
    }
}
