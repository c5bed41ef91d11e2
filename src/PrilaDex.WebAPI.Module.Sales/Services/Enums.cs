/*
 * Lists document characters as fixed integer codes, grouped into advance payments, advance
 * corrections, documents without a contractor, supported documents and supported corrections.
 * Every member of enumDocumentCharacterWithoutContractor reappears with the same value in
 * enumSupportedDocumentCharacters; DEX, for example, is 46 in both. Because these are separate
 * enum types, values can only be compared across them through int casts.
 */
using System.Reflection;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using Lorvomex.WebApi.Domain.Exceptions;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
    public enum enumAdvancePaymentCorrectionCharacters
    {
        SZAK = 137,
        SZWK = 153
    }

    public enum enumAdvancePaymentDocumentCharacters
    {
        SZA = 136,
        SZW = 152
    }

    public enum enumDocumentCharacterWithoutContractor
    {
        DEX = 46,
        PAR = 50,
        SRS = 79,
        RUS = 42,
        REX = 126
    }

    public enum enumSupportedCorrectionCharacters
    {
        DXK = 45,
        PRK = 51,
        SRK = 80,
        RKS = 43,
        RXK = 127,
        FVMK = 125,
        FKS = 41,
        FKW = 102,
        SKK = 135,
        SKWK = 151,
        WKS = 118,
        WDTK = 120
    }

    public enum enumSupportedDocumentCharacters
    {
        DEX = 46,
        PAR = 50,
        SRS = 79,
        RUS = 42,
        REX = 126,
        FVSM = 124,
        FVS = 40,
        FVW = 101,
        SKO = 134,
        SKW = 150,
        WDT = 114,
        // Nazwy używane przez SalesService (procedura SME): faktura sprzedaży i faktura sprzedaży do paragonu
        Return_Invoice = FVS,
        Correction_Invoice = FVSM
    }
}
