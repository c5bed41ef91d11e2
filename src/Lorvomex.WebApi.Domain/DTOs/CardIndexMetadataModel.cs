/*
 * Identifies a card index by its definition file name, table type, type name, default
 * classification table id and owner, and offers ready-made presets for three card indexes along
 * with value equality over all five properties.
 */
using System;

namespace Lorvomex.WebApi.Domain.DTOs
{
    public class CardIndexMetadataModel : IEquatable<CardIndexMetadataModel>
    {
        public string CardIndexDefinitionFileName { get; set; }
        public string TableType { get; set; }
        public string TypeName { get; set; }
        public Guid DefaultClassificationTableGuid { get; set; }
        public string Owner { get; set; }

        /// <summary>
        /// Each read of a preset builds a new instance, so callers can change the returned object
        /// without affecting later reads; compare presets with Equals, not by reference.
        /// </summary>
        public static CardIndexMetadataModel Contractors =>
            new CardIndexMetadataModel()
            {
                CardIndexDefinitionFileName = "ContractorsCardIndex",
                TableType = "Contractors",
                DefaultClassificationTableGuid = new Guid("a3e4db54-2e5d-4add-b420-a7d38b855518"),
                Owner = "HMF",
                TypeName = "kontrahenci"
            };

        public static CardIndexMetadataModel Products =>
            new CardIndexMetadataModel()
            {
                CardIndexDefinitionFileName = "ProductsCardIndexView",
                TableType = "Elements",
                DefaultClassificationTableGuid = new Guid("A084A74F-D016-46AC-842E-E5D6424E40F8"),
                Owner = "HMF",
                TypeName = "towary"
            };

        public static CardIndexMetadataModel KsefHistory =>
            new CardIndexMetadataModel()
            {
                CardIndexDefinitionFileName = "KSeFSendingHistoryCardIndexView",
                TableType = "",
                DefaultClassificationTableGuid = Guid.Empty,
                Owner = "",
                TypeName = ""
            };

        /// <summary>
        /// Returns true only when all five properties match. Strings are compared with ==, which is
        /// ordinal and case-sensitive, so owner values that differ only in case are unequal. A null
        /// argument gives false.
        /// </summary>
        public bool Equals(CardIndexMetadataModel other)
        {
             if (other is null)
                 return false;

             return CardIndexDefinitionFileName == other.CardIndexDefinitionFileName
                && TableType == other.TableType
                && TypeName == other.TypeName
                && DefaultClassificationTableGuid == other.DefaultClassificationTableGuid
                && Owner == other.Owner;
        }

    }
}
