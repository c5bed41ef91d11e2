/*
 * Reads the custom field definitions for the card index given by its metadata, and the
 * UseGUKInCardIndex flag. Each is offered in synchronous and cancellable asynchronous forms, with
 * the synchronous list typed as IList.
 */
using Lorvomex.WebApi.Domain.DTOs;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.Domain.Repositories
{
    public interface ICardIndexRepository
    {
        IList<CardIndexCustomFieldsDefinitionModel> GetCustomFieldsForCardIndex(CardIndexMetadataModel cardIndexMetadataModel);
        Task<List<CardIndexCustomFieldsDefinitionModel>> GetCustomFieldsForCardIndexAsync(CardIndexMetadataModel cardIndexMetadataModel, CancellationToken cancellationToken = default);
        bool UseGUKInCardIndex();
        Task<bool> UseGUKInCardIndexAsync(CancellationToken cancellationToken = default);
    }
}
