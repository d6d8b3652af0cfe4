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
	private static string ToBigNumber(string bi, int num)
	{
		int length = bi.Length;
		if (length >= 6)
		{
			bi = bi.Substring(0, length - 3);
			num++;
			return ToBigNumber(bi, num);
		}
		if (length >= 4)
		{
			bi = bi.Substring(0, length - 3) + "." + bi.Substring(length - 3, 3);
			num++;
		}

		return AddUnit(bi, num);
	}
	
	private static string AddUnit(string bi, int num)
	{
		return bi + GetUnit(num);
	}

	private static string GetUnit(int num)
	{
		string result = string.Empty;
		switch (num)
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

		string Aflg = string.Empty;
		if (num > 4)
		{
			// From num 5 onward a letter cycles A..Z, repeated twice, then three times from num
			// 31, then four times from num 57. For example, num 5 gives "AA" and num 31 gives
			// "AAA".
			Aflg = System.Convert.ToChar(((num - 5) % 26) + 65).ToString();
		}

		if (num > 56)
		{
			result = Aflg + Aflg + Aflg + Aflg;
		}
		else if (num > 30)
		{
			result = Aflg + Aflg + Aflg;
		}
		else if (num > 4)
		{
			result = Aflg + Aflg;
		}

		return result;
	}
}
