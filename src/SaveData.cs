/*
 * ReadFully copies a stream into one byte array in 16 KB chunks until Read returns 0. GetPath
 * places a file name under Unity's persistent data folder.
 */
using System.IO;

public static class SaveData
{
	public static byte[] ReadFully(Stream input)
	{
		byte[] buffer = new byte[16384];
		using (MemoryStream memoryStream = new MemoryStream())
		{
			int count;
			while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				memoryStream.Write(buffer, 0, count);
			}
			return memoryStream.ToArray();
		}
	}

	public static string GetPath(string fileName)
	{
		return Path.Combine(UnityEngine.Application.persistentDataPath, fileName);
	}
}
