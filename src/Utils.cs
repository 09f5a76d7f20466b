using UnityEngine;

public class Utils
{
	/// <summary>
	/// Depth first among all descendants of parent; null when none has that name.
	/// </summary>
	public static GameObject FindChildByName(GameObject parent, string name)
	{
		foreach(Transform child in parent.transform)
		{
			if(child.name == name)
			{
				return child.gameObject;
			}
			GameObject found = FindChildByName(child.gameObject, name);
			if(found != null)
			{
				return found;
			}
		}
		return null;
	}
	
	public static Texture LoadTexture(string path)
	{
		return Resources.Load(path) as Texture;
	}
	
	/// <summary>
	/// Clears whatever an earlier install saved.
	/// </summary>
	public static void FreshInstall()
	{
		PlayerPrefs.DeleteAll();
	}
	
	public static bool IsValidApp()
	{
		return iPhoneUtils.isApplicationGenuine;
	}
	
	/// <summary>
	/// Trims the name, so an all-blank one becomes empty.
	/// </summary>
	public static string ValidateName(string name)
	{
		return name.Trim();
	}
}
