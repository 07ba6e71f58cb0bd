using System.Globalization;

/// <summary>
/// Text forms of flags and numbers used by the save files and the labels.
/// </summary>
public static class StringUtility {

	// Flags are written "1" or "0".
	public static bool StringToBool(string value) {
		return value != null && value.Trim().Equals("1");
	}

	public static string BoolToString(bool value) {
		return value ? "1" : "0";
	}

	// 7 with length 3 gives "007".
	public static string intPadZeroToString(int value, int totalLength) {
		return value.ToString().PadLeft(totalLength, '0');
	}

	// 1234567 gives "1,234,567".
	public static string addCommaToString(int value) {
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}

	// A text that is not a whole number is returned as it is.
	public static string addCommaToString(string value) {
		long number;
		if (value != null && long.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) {
			return number.ToString("#,0", CultureInfo.InvariantCulture);
		}
		return value == null ? string.Empty : value;
	}
}
