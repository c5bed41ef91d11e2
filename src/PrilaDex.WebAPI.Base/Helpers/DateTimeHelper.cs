using PrilaDex.WebAPI.Base.Interfaces;
using System;
using System.Data.SqlTypes;

namespace PrilaDex.WebAPI.Base.Helpers
{
    public class DateTimeHelper : IDateTimeHelper
    {
        public DateTime SafeDateSql(DateTime date)
        {

            // Only the lower bound is clamped; dates after the SQL datetime maximum pass through.
            return (date < SqlDateTime.MinValue.Value) ? SqlDateTime.MinValue.Value : date;
        }

        public DateTime SafeDateSqlOrNow(DateTime? date)
        {
            var safeDate = date ?? DateTime.Now;

            return (safeDate < SqlDateTime.MinValue.Value) ? SqlDateTime.MinValue.Value : date ?? DateTime.Now;
        }

        /// <summary>
        /// Zwraca pierwszy dzień tygodnia z przeszłości.
        /// Bez względu na aktualnie wybraną datę.
        /// 
        /// Dla poniedziałku 13.09.2021 wynikiem bedzie 05.09.2021
        /// </summary>
        /// <param name="date"></param>
        public static DateTime GetFirstDayOfPreviousWeek(DateTime date)
        {
            // DayOfWeek counts Sunday as 0, so this lands on the Sunday a week before the current
            // week's Sunday: Monday 13.09.2021 goes 1 + 7 = 8 days back to Sunday 05.09.2021. Time
            // of day is dropped.
            int daysToSubtract = (int)date.DayOfWeek + 7;
            return date.AddDays(-daysToSubtract).Date;
        }

        /// <summary>
        /// Ustawia datę na ostatni dzień roboczy.
        /// </summary>
        /// <param name="safeIssueDate">Data.</param>
        /// <returns></returns>
        public static DateTime SetLastWorkingDayBefore(DateTime safeIssueDate)
        {
            do
            {
                // Always steps back at least one day, even from a working day, and keeps the time
                // of day.
                safeIssueDate = safeIssueDate.AddDays(-1);
            } while (!IsWorkingDay(safeIssueDate));

            return safeIssueDate;
        }

        /// <summary>
        /// Zwraca wskazaną datę. Jeśli data nie jest robocza, to ustawiany jest następny dzień roboczy.
        /// </summary>
        /// <param name="date">Data</param>
        /// <returns></returns>
        public static DateTime GetNextWorkDay(DateTime date)
        {
            // Copying by ticks gives DateTimeKind Unspecified. The loop always advances at least
            // one day, so a working day yields the next one.
            var newDay = new DateTime(date.Ticks);
            do
            {
                newDay = newDay.AddDays(1);
            } while (!IsWorkingDay(newDay));

            return newDay;
        }

        /// <summary>
        /// Wyznacza datę Wielkanocy we wskazanym roku.
        /// </summary>
        /// <param name="year">Rok.</param>
        /// <returns></returns>
        public static DateTime GetEasterDate(int year)
        {
            // Anonymous Gregorian computus; for 2021 it gives h = 7, l = 6, m = 0, so month = 127
            // / 31 = 4 and day = 127 % 31 + 1 = 4, i.e. 4 April.
            var tmp = new int[12];

            tmp[0] = year % 19;
            tmp[1] = year / 100;
            tmp[2] = year % 100;
            tmp[3] = tmp[1] / 4;
            tmp[4] = tmp[1] % 4;
            tmp[5] = (tmp[1] + 8) / 25;
            tmp[6] = (tmp[1] - tmp[5] + 1) / 3;
            tmp[7] = (19 * tmp[0] + tmp[1] - tmp[3] - tmp[6] + 15) % 30;
            tmp[8] = tmp[2] / 4;
            tmp[9] = tmp[2] % 4;
            tmp[10] = (32 + 2 * tmp[4] + 2 * tmp[8] - tmp[7] - tmp[9]) % 7;
            tmp[11] = (tmp[0] + 11 * tmp[7] + 22 * tmp[10]) / 451;

            var month = (tmp[7] + tmp[10] - 7 * tmp[11] + 114) / 31;
            var day = (tmp[7] + tmp[10] - 7 * tmp[11] + 114) % 31 + 1;

            // Built by parsing text such as "2021 4 4" under the current culture.
            return Convert.ToDateTime($"{year} {month} {day}");
        }

        /// <summary>
        /// Określa czy dana data jest dniem roboczym.
        /// </summary>
        /// <param name="safeIssueDate">Data</param>
        /// <returns></returns>
        public static bool IsWorkingDay(DateTime safeIssueDate)
        {
            if (safeIssueDate.DayOfWeek == DayOfWeek.Sunday || safeIssueDate.DayOfWeek == DayOfWeek.Saturday)
                return false;

            // Easter and the holiday table are rebuilt on every call.
            var easterSunday = GetEasterDate(safeIssueDate.Year);
            // Order matters: the loop below skips indices 1 and 7 by position for years before
            // those days were free.
            var holidays = new[] {
            Convert.ToDateTime($"{safeIssueDate.Year} {1} {1}"),//Nowy Rok
            Convert.ToDateTime($"{safeIssueDate.Year} {1} {6}"),//Trzech Króli
            Convert.ToDateTime($"{safeIssueDate.Year} {5} {1}"),//Święto Pracy
            Convert.ToDateTime($"{safeIssueDate.Year} {5} {3}"),//Święto Konstytucji 3 maja
            Convert.ToDateTime($"{safeIssueDate.Year} {8} {15}"),//Święto Wojska Polskiego
            Convert.ToDateTime($"{safeIssueDate.Year} {11} {1}"),//Wszystkich Świętych
            Convert.ToDateTime($"{safeIssueDate.Year} {11} {11}"),//Narodowe Święto Niepodległości
            Convert.ToDateTime($"{safeIssueDate.Year} {12} {24}"),//Wigilia
            Convert.ToDateTime($"{safeIssueDate.Year} {12} {25}"),//1. Dzień Świąt
            Convert.ToDateTime($"{safeIssueDate.Year} {12} {26}"),//2. Dzień Świąt
            Convert.ToDateTime(easterSunday.AddDays(1)),//Wielkanoc, Poniedziałek (Wt zwana też Wielkanoc, Śmigus-dyngus)
            Convert.ToDateTime(easterSunday.AddDays(60))//Boże Ciało 
            };

            // The bound equals the table length; adding a holiday means changing it and the
            // position checks together.
            for (var iter = 0; iter < 12; iter++)
            {
                // Święto Trzech Króli jest dniem wolnym od 2011 roku
                if (iter == 1 && safeIssueDate.Year < 2011)
                    continue;

                // Wigilia jest dniem wolnym od 2025 roku
                if (iter == 7 && safeIssueDate.Year < 2025)
                    continue;

                // Only the date part of the input is compared; table entries are at midnight.
                if (safeIssueDate.Date == holidays[iter])
                    return false;
            }

            return true;
        }
    }
}
