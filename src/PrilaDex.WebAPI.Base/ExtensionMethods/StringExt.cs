/*
 * Turns null into an empty string and passes other strings through unchanged.
 */
namespace PrilaDex.WebAPI.Base.ExtensionMethods
{
	public static class StringExt
	{
		public static string SafeNull(this string txt)
		{
			return string.IsNullOrEmpty(txt)
				? string.Empty
				: txt;
		}
	}
}
