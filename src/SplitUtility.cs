using System;

/// <summary>
/// Reads the tagged text of the save files, content files and server replies: [tag]value[/tag],
/// fields split on ";", records split on "{#~|}".
/// </summary>
public static class SplitUtility {

	private const string DEFAULT_SYMBOL = "{#~|}";

	/// <summary>
	/// Text from the first [tag] to the last [/tag], so a tag may hold pieces that carry the same
	/// tag. Empty when the tag is missing or the source is null.
	/// </summary>
	public static string GetStringFrom(string source, string tag) {
		if (source == null) {
			return string.Empty;
		}
		string open = "[" + tag + "]";
		string close = "[/" + tag + "]";
		int start = source.IndexOf(open, StringComparison.Ordinal);
		if (start < 0) {
			return string.Empty;
		}
		start += open.Length;
		int end = source.LastIndexOf(close, StringComparison.Ordinal);
		if (end < start) {
			return string.Empty;
		}
		return source.Substring(start, end - start);
	}

	// The tag's text split on ";" (empty fields kept).
	public static string[] GetStringListFrom(string source, string tag) {
		return GetStringFrom(source, tag).Split(';');
	}

	// True when the source holds both [tag] and [/tag].
	public static bool isTagExist(string source, string tag) {
		if (source == null) {
			return false;
		}
		return source.IndexOf("[" + tag + "]", StringComparison.Ordinal) >= 0
			&& source.IndexOf("[/" + tag + "]", StringComparison.Ordinal) >= 0;
	}

	/// <summary>
	/// Splits on the separator, keeping empty pieces. An empty source gives no pieces, so an empty
	/// list reads as no records (callers test Length &gt; 0).
	/// </summary>
	public static string[] SplitString(this string source, string separator = ";") {
		if (string.IsNullOrEmpty(source)) {
			return new string[0];
		}
		return source.Split(new string[] { separator }, StringSplitOptions.None);
	}

	/// <summary>
	/// Splits a list into its records on "{#~|}". A list that ends with the separator gives an
	/// empty last piece.
	/// </summary>
	public static string[] SplitStringByDefaultSymbol(string source) {
		return SplitString(source, DEFAULT_SYMBOL);
	}
}
