/*
 * Converts a sales document status model into its view model: it copies identifiers and settlement
 * flags, turns the numeric codes into enums, and derives a display text. The text depends on two
 * things. First comes the manual settlement state, and only when that is msNONE does the document
 * status choose the label.
 */
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Services.Mappers;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    /// <summary>
    /// Mapper dla statusu dokumentu sprzedaży
    /// </summary>
    public class SaleDocumentStatusMapper : ISaleDocumentStatusMapper
    {
        /// <summary>
        /// Mapuje <see cref="SaleDocumentStatusModel"/> na <see cref="SaleDocumentStatus"/>
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public SaleDocumentStatus Map(SaleDocumentStatusModel model)
        {
            // A null model yields null rather than an empty status object.
            if (model == null) return null;

            SaleDocumentStatus item = new SaleDocumentStatus();

            item.Id = model.Oid;
            item.DocumentNumber = model.DocumentNumber;
            item.Buffer = model.Buffer;
            item.PaymentSettled = model.PaymentSettled;
            item.WarehouseSettled = model.WarehouseSettled;
            // These two casts are not checked, so a number outside either enum is kept as an
            // unnamed enum value.
            item.RDFStatus = (enumRDFStatus)model.RDFStatus;
            item.ManualSettled = (enumManualSettledState)model.ManualSettled;

            // A DocumentStatus number not defined in enumDocumentStatus falls back to docsNONE.
            // For example, a code with no matching member becomes docsNONE, and the inner switch
            // then gives it empty text.
            if (System.Enum.IsDefined(typeof(enumDocumentStatus), model.DocumentStatus) == true)
                item.DocumentStatus = (enumDocumentStatus)model.DocumentStatus;
            else
                item.DocumentStatus = enumDocumentStatus.docsNONE;

            // A manually settled document (msDONE, msFORCE or any other value) always gets empty
            // text, whatever its DocumentStatus is.
            switch (item.ManualSettled)
            {
                case enumManualSettledState.msNONE:
                    {
                        switch (item.DocumentStatus)
                        {
                            case enumDocumentStatus.docsNW:
                                item.DocumentStatusText = "NIE WYDANO";
                                break;
                            case enumDocumentStatus.docsWC:
                                item.DocumentStatusText = "WYDANIE CZĘŚCIOWE";
                                break;
                            case enumDocumentStatus.docsWP:
                                item.DocumentStatusText = "WYDANIE PRZYGOTOWANE";
                                break;
                            case enumDocumentStatus.docsTW:
                                item.DocumentStatusText = "TOWAR WYDANO";
                                break;
                            // This case covers docsNONE and any other status, and it sets an empty
                            // string rather than null.
                            default:
                                item.DocumentStatusText = string.Empty;
                                break;
                        }
                        break;
                    }

                case enumManualSettledState.msDONE:
                case enumManualSettledState.msFORCE:
                default:
                    {
                        item.DocumentStatusText = string.Empty;
                        break;
                    }
            }

            return item;
        }
    }
}
