/*
 * Defines processing of aspects (splits) for a document position: one check of the PLN net value,
 * and two operations that build an updated position from an edit request and the current position.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;

namespace PrilaDex.WebAPI.Module.Common.Interfaces
{
    /// <summary>
    /// Przeliczanie rozksięgowań (aspektów) pozycji.
    /// </summary>
    public interface IAspectProcessor
    {
        bool ValidateNetValuePLN(AspectPositionEdit aspectPosition, AspectPosition position);
        AspectPosition AdjustSplits(AspectPositionEdit aspectPosition, AspectPosition position);
        AspectPosition FillSplits(AspectPositionEdit aspectPosition, AspectPosition position);
    }
}
