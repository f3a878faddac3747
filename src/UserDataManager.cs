using UnityEngine;
using System.IO;

/// <summary>
/// Keeps the user's data as raw bytes in one file under Application.persistentDataPath.
/// </summary>
public class UserDataManager : MonoBehaviour
{
	[SerializeField] private string itsFileName = "UserData.bin";

	/// <summary>
	/// Returns null while nothing has been written.
	/// </summary>
	public byte[] ReadBytes()
	{
		string thePath = Path.Combine(Application.persistentDataPath, itsFileName);
		return File.Exists(thePath) ? File.ReadAllBytes(thePath) : null;
	}

	public void WriteBytes(byte[] theBytes)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, itsFileName), theBytes);
	}
}
