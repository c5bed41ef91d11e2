using System;
using System.Data.SqlTypes;

namespace PrilaDex.WebAPI.Base.ExtensionMethods
{
	public static class DateTimeExt
	{
		/// <summary>
		/// Zwraca bezpieczną datę (bez śmiecia) w bazie SQL
		/// </summary>
		/// <param name="date"></param>
		/// <returns>Bezpieczna data</returns>
		public static DateTime SafeSqlDateTime(this DateTime date)
		{
			// Clamps into the SQL Server datetime range, 1753-01-01 to 9999-12-31 23:59:59.997;
			// default(DateTime) becomes 1753-01-01.
			if (date < SqlDateTime.MinValue.Value)
			{
				return SqlDateTime.MinValue.Value;
			}

			if (date > SqlDateTime.MaxValue.Value)
			{
				return SqlDateTime.MaxValue.Value;
			}

			return date;
		}

		public static DateTime SafeSqlDateTimeOrNow(this DateTime? date)
		{
			// A null date becomes local now before clamping.
			return SafeSqlDateTime(date ?? DateTime.Now);
		}

		// Moduł Products wywołuje także na DateTime (nie DateTime?)
		public static DateTime SafeSqlDateTimeOrNow(this DateTime date)
		{
			return SafeSqlDateTimeOrNow((DateTime?)date);
		}

        public static bool IsFirstDayOfQuarter(this DateTime date) {
            // Time of day is ignored; true only on 1 Jan, 1 Apr, 1 Jul and 1 Oct.
            return date.Day == 1 && (date.Month == 1 || date.Month == 4 || date.Month == 7 || date.Month == 10);
        }
	}
}
