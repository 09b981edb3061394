// Stand-in for PlayerPrefsX, the third-party PlayerPrefs helper: int arrays kept as one comma-separated PlayerPrefs string.
using UnityEngine;

public class PlayerPrefsX
{
	public static int[] GetIntArray(string key)
	{
		string value = PlayerPrefs.GetString(key, "");
		if (value == "")
		{
			return new int[0];
		}
		string[] parts = value.Split(',');
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			result[i] = int.Parse(parts[i]);
		}
		return result;
	}

	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
	}
}
