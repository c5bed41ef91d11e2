namespace PrilaDex.WebAPI.Base.ExtensionMethods
{
	public sealed class StringExt
	{
		public static string SafeNull(string txt)
		{
			return string.IsNullOrEmpty(txt)
				? string.Empty
				: txt;
		}
	}
}
