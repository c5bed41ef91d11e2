/*
 * Converts aspect rows into document or position view models, and a position back into rows.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie rozksięgowań (aspektów) pozycji.
    /// </summary>
    public interface IAspectMapper
    {
        /// <summary>
        /// List&lt;T&gt; is invariant, so a List&lt;AspectDocumentModel&gt; selects this overload
        /// and never the position one.
        /// </summary>
        AspectDocument Map(List<AspectDocumentModel> models);
        AspectPosition Map(List<AspectPositionModel> models);
        List<AspectPositionModel> Map(AspectPosition position);
    }
}
