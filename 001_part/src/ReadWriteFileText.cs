using UnityEngine;

/// <summary>
/// Keeps each link's text in PlayerPrefs; an empty string when nothing is stored.
/// </summary>
public class ReadWriteFileText {

	public static string GetStringFromPrefab (string link)
	{
		return PlayerPrefs.GetString (link);
	}
	public static void SaveStringToPrefab (string link, string content)
	{
		PlayerPrefs.SetString (link, content);
		PlayerPrefs.Save ();
	}
}
