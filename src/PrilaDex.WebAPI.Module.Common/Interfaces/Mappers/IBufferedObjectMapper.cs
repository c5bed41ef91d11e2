/*
 * Converts dimension definition rows into BufferedClassification objects, the form the
 * classification buffer stores; the interface is partial, so its members may be spread over
 * several declarations.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.ObjectBuffer.Objects;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie definicji wymiarów do bufora klasyfikacji.
    /// </summary>
    public partial interface IBufferedObjectMapper
    {
        List<BufferedClassification> MapClassification(List<DimensionClassificationModel> models);
    }
}
