/*
 * Copies dimension definitions into the buffer's classification objects field by field, and passes
 * each definition's elements on as the Values that code and value checks look up. A null list maps
 * to null.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.ObjectBuffer.Objects;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Mapowanie definicji wymiarów do bufora klasyfikacji.
    /// </summary>
    public partial class BufferedObjectMapper : IBufferedObjectMapper
    {
        public List<BufferedClassification> MapClassification(List<DimensionClassificationModel> models)
        {
            return models?.Select(x => new BufferedClassification { Oid = x.Oid, Code = x.Code, Name = x.Name, Type = x.Type, Values = x.Elements }).ToList();
        }
    }
}
