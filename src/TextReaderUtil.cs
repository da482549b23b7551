/*
 * Reads a text asset from Unity's Resources into a list with one entry per line. It returns null
 * when the asset is missing, when the asset has no lines at all, or when reading throws, so
 * callers must check for null rather than for an empty list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class TextReaderUtil {

	public static List<string> LoadTextFileToList(string fileName) {
		List<string> listStr = null;
		try	{
			string line;
			TextAsset textAsset = Resources.Load<TextAsset>(fileName);
			if (textAsset == null) {
				return null;
			}
			StreamReader theReader = new StreamReader(new MemoryStream(textAsset.bytes));
			using (theReader) {
				do {
					line = theReader.ReadLine();

					if (line != null) {
						if (listStr == null) {
							listStr = new List<string>();
						}
						listStr.Add(line);
					}
				}
				while (line != null);
				theReader.Close();
				return listStr;
			}
		}
		catch (System.Exception e) {
			// The message goes only to System.Console; the caller sees nothing but the null
			// result.
			System.Console.WriteLine("{0}\n", e.Message);
			return null;
		}
	}
}
