/*
 * Stores integer arrays as '*'-separated text under a key through ReadWriteFileText and reads them
 * back, and counts launches to decide when a rate prompt is due. SaveData and saveToFile produce
 * the joined format that ReadData splits into ints. CheckRate keeps its own counter under
 * _linkRate.
 */
using UnityEngine;

public class Data {

	public static string _LinkShopDiamons = "ShopDiamons.txt";

	public static string _LinkChallenges = "Challenges.txt";

	public static string _LinkData = "1*0*3*5/1*0*0*10/1*0*0*15/1*0*0*20/1*0*0*30";

	public static string _linkMatrixChallenges = "1*0*0*5/0*0*0*5/1*0*0*10/0*0*0*10/1*0*0*20/0*0*0*15/1*0*0*30/0*0*0*20";

	public static string _linkRate = "Rate.txt";
	public static int _count =0;

	public static bool CheckRate ()
	{
		// Counts launches 1 to 49. On the fiftieth call it stores 100 and returns true; 100
		// matches neither branch, so the prompt shows only once.
		string lnValue = ReadWriteFileText.GetStringFromPrefab (_linkRate);
		// An empty stored value means no launch has been counted yet, so the count starts at 1.
		if (lnValue != string.Empty) {
			if(int.Parse(lnValue.Trim()) == 49)
			{
				ReadWriteFileText.SaveStringToPrefab(_linkRate, 100+string.Empty);
				return true;
			}
			else if(int.Parse(lnValue.Trim()) < 50)
			{
				ReadWriteFileText.SaveStringToPrefab(_linkRate, int.Parse(lnValue.Trim())+1+string.Empty);
			}
		} else {
			ReadWriteFileText.SaveStringToPrefab(_linkRate, 1+string.Empty);
		}
		return false;

	}
	public static void saveToFile (string link, int leng)
	{
		string tmp = string.Empty;
		// For leng 3 this builds "0*0*0"; a leng of 0 stores an empty string, which ReadData
		// treats as nothing stored.
		for (int i=0; i<leng; i++) {
			if(i == leng-1)
			{
				tmp = tmp + 0;
			}
			else
			{
				tmp = tmp +0 + "*";
			}
		}
		ReadWriteFileText.SaveStringToPrefab (link, tmp);
	}
	public static int[] ReadData (string link)
	{
		string lnValue = ReadWriteFileText.GetStringFromPrefab (link);
		// Eight zeros are returned when nothing is stored; otherwise the array is resized to the
		// number of stored fields.
		int[] data = new int[8];
		if (lnValue != string.Empty) {

			string[] tmp = lnValue.Split(new char[]{'*'});
			data = new int[tmp.Length];

		for (int i=0; i<tmp.Length; i++) {
			// int.Parse throws on any field that is not an integer, including an empty field left
			// by a trailing '*'.
			data [i] = int.Parse(tmp[i]);
		}
		}

		return data;
	}
	public static void SaveData (string link, int[] content)
	{
		string tmp = string.Empty;
		// Joins with no trailing separator, so {1,0,3} becomes "1*0*3".
		for (int i=0; i<content.Length; i++) {
			if(i == content.Length-1)
			{
				tmp = tmp + content[i];
			}
			else
			{
			tmp += content [i] + "*";
			}
		}

		ReadWriteFileText.SaveStringToPrefab (link, tmp);
	}
	public static void SaveData (string link, string content)
	{
		ReadWriteFileText.SaveStringToPrefab (link, content);
	}
}
