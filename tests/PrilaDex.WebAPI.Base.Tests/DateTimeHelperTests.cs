/*
 * Checks the working-day helpers, the Easter computation behind the movable holidays, and the
 * extensions that clamp dates to the SQL Server datetime range and turn null strings into empty
 * ones.
 */
using System;
using System.Data.SqlTypes;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Base.Helpers;
using Xunit;

namespace PrilaDex.WebAPI.Base.Tests
{
    // Dni robocze: harmonogram zadań (RunWorkingDaysOnly), data kursu waluty w sprzedaży i cenach
    public class DateTimeHelperTests
    {
        /// <summary>
        /// One expected date falls in March and the rest in April, so the month of the computed
        /// date is checked along with the day.
        /// </summary>
        [Theory]
        [InlineData(2019, 4, 21)]
        [InlineData(2024, 3, 31)]
        [InlineData(2025, 4, 20)]
        [InlineData(2026, 4, 5)]
        public void GetEasterDate(int year, int month, int day)
        {
            Assert.Equal(new DateTime(year, month, day), DateTimeHelper.GetEasterDate(year));
        }

        /// <summary>
        /// Two holidays each appear with the same calendar day in two different years, which pins
        /// their year-dependent rules on both sides of the change. Several inputs carry a time of
        /// day that must not affect the result.
        /// </summary>
        [Theory]
        [InlineData("2024-04-01 10:30", false)] // Poniedziałek Wielkanocny, z godziną
        [InlineData("2024-05-30 06:00", false)] // Boże Ciało
        [InlineData("2024-11-11 23:59", false)] // Święto Niepodległości
        [InlineData("2024-05-04 12:00", false)] // sobota
        [InlineData("2024-05-02 12:00", true)]
        [InlineData("2010-01-06", true)]        // Trzech Króli wolne od 2011
        [InlineData("2016-01-06", false)]
        [InlineData("2024-12-24 08:00", true)]  // Wigilia wolna od 2025
        [InlineData("2025-12-24 08:00", false)]
        public void IsWorkingDay(string date, bool expected)
        {
            // Invariant culture keeps the parse independent of the machine's culture; a string
            // without a time parses to midnight.
            Assert.Equal(expected, DateTimeHelper.IsWorkingDay(DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void NextAndLastWorkingDay_SkipHolidaysAndWeekends_KeepTime()
        {
            // The expected day lies two days after the start, with 9:00 kept, so the day in
            // between counts as non-working.
            Assert.Equal(new DateTime(2024, 5, 2, 9, 0, 0), DateTimeHelper.GetNextWorkDay(new DateTime(2024, 4, 30, 9, 0, 0)));
            // Going back from the day after the Independence Day holiday skips that Monday and the
            // weekend, landing on the Friday with the time kept.
            Assert.Equal(new DateTime(2024, 11, 8, 8, 0, 0), DateTimeHelper.SetLastWorkingDayBefore(new DateTime(2024, 11, 12, 8, 0, 0)));
        }

        [Fact]
        public void SafeSqlDateTime_ClampsToSqlRange()
        {
            // DateTime.MinValue lies before the earliest value a SQL Server datetime accepts, so
            // it is raised to SqlDateTime.MinValue. The nullable overload clamps an early value
            // the same way and replaces null with the current time, checked with a one-minute
            // tolerance.
            Assert.Equal(SqlDateTime.MinValue.Value, DateTime.MinValue.SafeSqlDateTime());
            Assert.Equal(SqlDateTime.MinValue.Value, ((DateTime?)new DateTime(1600, 1, 1)).SafeSqlDateTimeOrNow());
            Assert.True((DateTime.Now - ((DateTime?)null).SafeSqlDateTimeOrNow()).Duration() < TimeSpan.FromMinutes(1));
            Assert.Equal(string.Empty, ((string)null).SafeNull());
        }
    }
}
