using System;

public static class BigNumberUtil
{
	public static string ToBigNumber(string bi)
	{
		return ToBigNumber(bi, 0);
	}

	/// <summary>
	/// Drops three digits per step while 6 or more remain, then puts a decimal point before the
	/// last three. For example, "1234567" becomes "1234" and then "1.234M". Anything under 4 digits
	/// gets no unit.
	/// </summary>
	private static string ToBigNumber(string bi, int unitIndex)
	{
		int length = bi.Length;
		if (length >= 6)
		{
			bi = bi.Substring(0, length - 3);
			unitIndex++;
			return ToBigNumber(bi, unitIndex);
		}
		if (length >= 4)
		{
			bi = bi.Substring(0, length - 3) + "." + bi.Substring(length - 3, 3);
			unitIndex++;
		}

		return AddUnit(bi, unitIndex);
	}
	
	private static string AddUnit(string bi, int unitIndex)
	{
		return bi + GetUnit(unitIndex);
	}

	private static string GetUnit(int unitIndex)
	{
		string result = string.Empty;
		switch (unitIndex)
		{
			case 1:
				result = "K";
				break;
			case 2:
				result = "M";
				break;
			case 3:
				result = "B";
				break;
			case 4:
				result = "T";
				break;
		}

		string letter = string.Empty;
		if (unitIndex > 4)
		{
			// From unitIndex 5 onward a letter cycles A..Z, repeated twice, then three times from
			// unitIndex 31, then four times from unitIndex 57. For example, unitIndex 5 gives "AA" and
			// unitIndex 31 gives "AAA".
			letter = System.Convert.ToChar(((unitIndex - 5) % 26) + 65).ToString();
		}

		if (unitIndex > 56)
		{
			result = letter + letter + letter + letter;
		}
		else if (unitIndex > 30)
		{
			result = letter + letter + letter;
		}
		else if (unitIndex > 4)
		{
			result = letter + letter;
		}

		return result;
	}
}
