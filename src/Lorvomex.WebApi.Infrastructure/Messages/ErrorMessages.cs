/*
 * Holds the Polish user-facing texts for filter errors. FilterInvalidColumn puts the supported
 * column list on its own second line, so FilterInvalidColumn("Id, Name") ends with "…dane: Id,
 * Name.".
 */
using System;

namespace Lorvomex.WebApi.Infrastructure.Messages
{
    internal static class ErrorMessages
    {
        public const string DynamicFilterTypeInSimpleCondition = "Nieoczekiwana dynamiczna grupa w filtrze prostym.";
        public static string FilterInvalidColumn(string supportedColumnList) =>
            $"Niepoprawna konfiguracja nazw kolumn w definicji filtra.{Environment.NewLine}" +
            $"Lista kolumn po których można filtrować dane: {supportedColumnList}.";
    }
}
