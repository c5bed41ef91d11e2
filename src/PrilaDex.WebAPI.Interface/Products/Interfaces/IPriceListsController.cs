/*
 * Price list controller contract: get one by numeric id or by code, get all, or call
 * IncrementalSync with a start date.
 */
using System;
using System.Web.Http;

namespace PrilaDex.WebAPI.Interface.Products.Interfaces
{
    /// <summary>
    /// Kontroler cenników.
    /// </summary>
    public interface IPriceListsController
    {
        IHttpActionResult Get(int id);
        IHttpActionResult Get(string code);
        IHttpActionResult Get();
        IHttpActionResult IncrementalSync(DateTime dateFrom);
    }
}
