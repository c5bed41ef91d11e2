/*
 * Base64 encoding and decoding of strings as UTF-8, where null or empty input gives an empty
 * string. IsBase64Decodable attempts the decode and maps FormatException to false.
 */
using System;
using System.Text;

namespace PrilaDex.WebAPI.Base.Extensions
{
	public static class Base64Extensions
	{
		public static string EncodeBase64(this string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}

			var valueBytes = Encoding.UTF8.GetBytes(value);
			return Convert.ToBase64String(valueBytes);
		}

		public static string DecodeBase64(this string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}

			var valueBytes = Convert.FromBase64String(value);
			return Encoding.UTF8.GetString(valueBytes);
		}

		public static bool IsBase64Decodable(this string value)
		{
			try
			{
				// Null or empty input counts as decodable, because DecodeBase64 returns early for
				// it.
				DecodeBase64(value);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
		}
	}
}
