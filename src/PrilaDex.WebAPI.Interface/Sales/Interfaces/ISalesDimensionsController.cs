/*
 * Declares actions that read and update dimensions of sale documents and their positions, list the
 * classification for each level, and read or update aspects. Document-level actions accept either
 * a numeric id or a document number with a buffer flag defaulting to false.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue;

namespace PrilaDex.WebAPI.Interface.Sales.Interfaces
{
    /// <summary>
    /// Akcje kontrolera SalesDimensionsController
    /// </summary>
    public interface ISalesDimensionsController
    {
        IHttpActionResult Get(int documentId);
        IHttpActionResult Get(string documentNumber, bool buffer = false);
        IHttpActionResult GetPositionsByDocumentId(int documentId);
        IHttpActionResult GetPositionsByDocumentNumber(string documentNumber, bool buffer = false);
        IHttpActionResult GetPosition(int positionId);
        IHttpActionResult GetClassification();
        IHttpActionResult GetPositionClassification();
        /// <summary>
        /// Update and UpdatePosition each accept a single Dimension or a List of them for the same
        /// target.
        /// </summary>
        IHttpActionResult Update(int documentId, Dimension documentDimension);
        IHttpActionResult Update(string documentNumber, Dimension documentDimension, bool buffer = false);
        IHttpActionResult Update(int documentId, List<Dimension> documentDimensions);
        IHttpActionResult Update(string documentNumber, List<Dimension> documentDimensions, bool buffer = false);
        IHttpActionResult UpdatePosition(int positionId, Dimension positionDimension);
        IHttpActionResult UpdatePosition(int positionId, List<Dimension> positionDimensions);
        /// <summary>
        /// Takes only a list of PositionDimension objects, with no separate document or position
        /// id.
        /// </summary>
        IHttpActionResult UpdatePosition(List<PositionDimension> positionDimension);
        IHttpActionResult GetAspects(int documentId);
        IHttpActionResult GetAspects(string documentNumber, bool buffer = false);
        /// <summary>
        /// Aspect updates take one AspectPositionEdit argument, with no separate document
        /// identifier.
        /// </summary>
        IHttpActionResult UpdateAspect(AspectPositionEdit aspectPosition);
    }
}
