/*
 * Declares read actions for dimensions of sale documents and their positions: by document id, by
 * document number with a buffer flag defaulting to false, or by position id. All five signatures
 * match the first five of ISalesDimensionsController, which adds classification, update and aspect
 * actions.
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
    /// Akcje kontrolera SalesDimensions2Controller
    /// </summary>
    public interface ISalesDimensions2Controller
    {
        IHttpActionResult Get(int documentId);
        IHttpActionResult Get(string documentNumber, bool buffer = false);
        IHttpActionResult GetPositionsByDocumentId(int documentId);
        IHttpActionResult GetPositionsByDocumentNumber(string documentNumber, bool buffer = false);
        IHttpActionResult GetPosition(int positionId);
    }
}
