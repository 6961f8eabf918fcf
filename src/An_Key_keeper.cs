/// <summary>
/// Ten static methods each return one fixed string part, named A1 to A5 and B1 to B5. The Android
/// billing client joins A1, A2, B3, A4 and B5, in that order, into the key it connects with.
/// </summary>
public class An_Key_keeper
{
	public static string A1()
	{
		return "YOUR_LICENSE_KEY_PART_A1";
	}

	public static string A2()
	{
		return "YOUR_LICENSE_KEY_PART_A2";
	}

	public static string A3()
	{
		return "YOUR_LICENSE_KEY_PART_A3";
	}

	public static string A4()
	{
		return "YOUR_LICENSE_KEY_PART_A4";
	}

	public static string A5()
	{
		return "YOUR_LICENSE_KEY_PART_A5";
	}

	public static string B1()
	{
		return "YOUR_LICENSE_KEY_PART_B1";
	}

	public static string B2()
	{
		return "YOUR_LICENSE_KEY_PART_B2";
	}

	public static string B3()
	{
		return "YOUR_LICENSE_KEY_PART_B3";
	}

	public static string B4()
	{
		return "YOUR_LICENSE_KEY_PART_B4";
	}

	public static string B5()
	{
		return "YOUR_LICENSE_KEY_PART_B5";
	}
}
