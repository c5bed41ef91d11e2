/*
 * Turns a field path into a custom-field result when the path starts with a known classification
 * and ends with a prefixed custom-field name. GetCustomField checks the shape of the path first.
 * TryGetClasificationKind then maps the first segment, and the nearest recognised middle segment,
 * to kinds through a name table that is built on first use. ValidateClasificationKinds decides
 * whether that pair of kinds is allowed. Only after that is the last segment stripped of its
 * prefix and optional dictionary suffix, and any failure, including a thrown exception, gives
 * null.
 */
using System;
using System.Collections.Generic;

namespace Lorvomex.WebAPI.Module.RepX.Services
{
    public static class CustomFieldService
    {
        public const string CustomFieldPrefix = "CDim_";
        /// <summary>
        /// A name such as "CDim_Kolor_Val" marks a dictionary field named "Kolor"; the suffix is
        /// checked only after the prefix is removed.
        /// </summary>
        public const string DictionarySuffix = "_Val";

        private static Dictionary<ClasificationKind, string[]> clasificationKindsByNames;
        /// <summary>
        /// Filled on the first access and reused afterwards; each kind maps to the singular, plural
        /// and alias spellings that a path segment may use.
        /// </summary>
        private static Dictionary<ClasificationKind, string[]> ClasificationKindsByNames
        {
            get
            {
                if (clasificationKindsByNames is null)
                {
                    clasificationKindsByNames = new Dictionary<ClasificationKind, string[]>();
                    clasificationKindsByNames.Add(ClasificationKind.SaleDocument, new string[] { "Dokument sprzedaży", "Dokumenty sprzedaży" });
                    clasificationKindsByNames.Add(ClasificationKind.InventoryDocument, new string[] { "Dokument magazynowy", "Dokumenty magazynowe" });
                    clasificationKindsByNames.Add(ClasificationKind.ForeignOrder, new string[] { "Zamówienie obce", "Zamówienia obce" });
                    clasificationKindsByNames.Add(ClasificationKind.OwnOrder, new string[] { "Zamówienie własne", "Zamówienia własne" });
                    clasificationKindsByNames.Add(ClasificationKind.PurchaseDocument, new string[] { "Dokument zakupu", "Dokumenty zakupu" });
                    clasificationKindsByNames.Add(ClasificationKind.DeliveryDocument, new string[] { "Dokument dostawy", "Dokumenty dostaw", "Dostawa", "Dostawy" });
                    clasificationKindsByNames.Add(ClasificationKind.PaymentDocument, new string[] { "Dokument płatności", "Dokumenty płatności", "Płatność", "Płatności" });
                    clasificationKindsByNames.Add(ClasificationKind.ReservationDocument, new string[] { "Dokument rezerwacji", "Dokumenty rezerwacji", "Rezerwacja", "Rezerwacje" });
                    clasificationKindsByNames.Add(ClasificationKind.Offer, new string[] { "Dokument oferty", "Dokumenty ofert", "Oferta", "Oferty" });
                    clasificationKindsByNames.Add(ClasificationKind.Contractor, new string[] { "Kontrahent", "Kontrahenci", "Nabywca", "Odbiorca" });
                    clasificationKindsByNames.Add(ClasificationKind.Product, new string[] { "Towar", "Towary", "Produkt", "Produkty" });
                    clasificationKindsByNames.Add(ClasificationKind.Position, new string[] { "Pozycje", "Pozycje dokumentu" });
                }

                return clasificationKindsByNames;
            }
        }

        /// <summary>
        /// Scans every kind's names and returns the first kind with a case-insensitive match; a
        /// null or unknown name falls through to None.
        /// </summary>
        private static ClasificationKind GetClasificationKind(string name)
        {
            foreach (var item in ClasificationKindsByNames)
            {
                foreach (var itemValue in item.Value)
                {
                    if (name == itemValue || string.Equals(name, itemValue, StringComparison.InvariantCultureIgnoreCase))
                        return item.Key;
                }
            }

            return ClasificationKind.None;
        }

        /// <summary>
        /// Pairs the root kind with the innermost recognised kind. A None result means the pair is
        /// rejected. For example, root SaleDocument with main Position gives (SaleDocument, true),
        /// while root Contractor with main Position gives None.
        /// </summary>
        private static (ClasificationKind rootClasificationKind, bool isPositionClasification) ValidateClasificationKinds(ClasificationKind rootClasificationKind, ClasificationKind mainClasificationKind)
        {
            switch (mainClasificationKind)
            {
                case ClasificationKind.None:
                case ClasificationKind.Position:

                    switch (rootClasificationKind)
                    {
                        case ClasificationKind.SaleDocument:
                        case ClasificationKind.InventoryDocument:
                        case ClasificationKind.ForeignOrder:
                        case ClasificationKind.OwnOrder:
                        case ClasificationKind.PurchaseDocument:
                        case ClasificationKind.Offer:
                            // tutaj można przekazać None jako klasyfikację lub Position
                            return (rootClasificationKind, mainClasificationKind == ClasificationKind.Position);
                        case ClasificationKind.DeliveryDocument:
                        case ClasificationKind.Contractor:
                        case ClasificationKind.Product:
                            // w tych przypadkach można przekazać None jako klasyfikację, ale tylko,
                            // jeżeli BKD jest równe rodzajowi klasyfikacji: dokument dostawy, kontrahent, towar
                            return (mainClasificationKind == ClasificationKind.None ? rootClasificationKind : ClasificationKind.None, false);
                    }
                    // A root outside both case groups, such as PaymentDocument with main None,
                    // reaches here and is rejected.
                    break;

                // These main kinds win over whatever the root is.
                case ClasificationKind.PaymentDocument:
                case ClasificationKind.ReservationDocument:
                    // w tym przypadku nie można przekazywać None jako klasyfikacji
                    return (mainClasificationKind, false);
            }
            // Any other main kind, for example SaleDocument found in a middle segment, is
            // rejected.
            return (ClasificationKind.None, false);
        }

        private static bool TryGetClasificationKind(string[] fieldPath, out ClasificationKind clasificationKind, out bool isPositionClasification)
        {
            clasificationKind = ClasificationKind.None;
            isPositionClasification = false;

            // A path whose first segment is unknown fails at once, before any middle segment is
            // read.
            var rootClasificationKind = GetClasificationKind(fieldPath[0]);
            if (rootClasificationKind == ClasificationKind.None)
                return false;

            var mainClasificationKind = ClasificationKind.None;
            // Walks from the segment just before the custom field back to index 1, so the segment
            // nearest the field wins. With only two segments the loop body never runs and the main
            // kind stays None.
            for (int i = fieldPath.Length - 2; i > 0; i--)
            {
                mainClasificationKind = GetClasificationKind(fieldPath[i]);
                if (mainClasificationKind != ClasificationKind.None)
                    break;
            }

            // ["Dokumenty sprzedaży", "Pozycje", "CDim_Kolor"] gives root SaleDocument and main
            // Position, so this returns (SaleDocument, true).
            var (validRootClasificationKind, validIsPositionClasification) = ValidateClasificationKinds(rootClasificationKind, mainClasificationKind);
            if (validRootClasificationKind == ClasificationKind.None)
                return false;

            clasificationKind = validRootClasificationKind;
            isPositionClasification = validIsPositionClasification;
            return true;
        }

        private static (string fieldName, bool isDictionaryCustomField) GetCustomFieldDataFromName(string name)
        {
            // Safe only because Validate has already confirmed the prefix.
            name = name.Substring(CustomFieldPrefix.Length);

            var isDictionaryCustomField = name.EndsWith(DictionarySuffix);
            if (isDictionaryCustomField)
                name = name.Substring(0, name.Length - DictionarySuffix.Length);

            return (name, isDictionaryCustomField);
        }

        /// <summary>
        /// Needs at least one classification segment before the custom field, and the last segment
        /// must carry the prefix. A null element throws here, and GetCustomField catches it.
        /// </summary>
        private static bool Validate(string[] fieldPath) => fieldPath.Length > 1 && fieldPath[fieldPath.Length - 1].StartsWith(CustomFieldPrefix);

        public static GetCustomFieldResult GetCustomField(string[] fieldPath)
        {
            try
            {
                if (!Validate(fieldPath))
                    return null;

                // The custom-field name is parsed only when the classification pair is accepted.
                if (TryGetClasificationKind(fieldPath, out var clasificationKind, out var isPositionClasification))
                {
                    var (customFieldName, isDictionaryCustomField) = GetCustomFieldDataFromName(fieldPath[fieldPath.Length - 1]);

                    var result = new GetCustomFieldResult { Name = customFieldName };
                    // IsActive keeps its initial value unless the result is marked IsDictionary
                    // and the segment lacked the "_Val" suffix; in that case it becomes false.
                    result.IsActive = result.IsActive && !(result.IsDictionary && !isDictionaryCustomField);
                    return result;
                }
            }
            catch
            {
            }
            // Reached on a rejected path, or after any exception (for example, a null fieldPath)
            // is swallowed above.
            return null;
        }
    }
}
