using UnityEngine;

/// <summary>
/// The player's profile, kept in PlayerPrefs so the next start finds it.
/// </summary>
public class PlayerProfileManager
{
	private static PlayerProfileManager instance;
	
	public static PlayerProfileManager GetInstance()
	{
		if(instance == null)
		{
			instance = new PlayerProfileManager();
		}
		return instance;
	}
	
	/// <summary>
	/// Null until a profile has been created.
	/// </summary>
	public PlayerProfile GetCurrentProfile()
	{
		string name = PlayerPrefs.GetString(CONST.KEY_PROFILE_NAME, "");
		if(name == "")
		{
			return null;
		}
		return new PlayerProfile(name, PlayerPrefs.GetInt(CONST.KEY_PROFILE_EXP, 0));
	}
	
	/// <summary>
	/// Null for an empty name.
	/// </summary>
	public PlayerProfile CreateNewProfile(string name, int expPoint)
	{
		if(name == "")
		{
			return null;
		}
		PlayerPrefs.SetString(CONST.KEY_PROFILE_NAME, name);
		PlayerPrefs.SetInt(CONST.KEY_PROFILE_EXP, expPoint);
		return new PlayerProfile(name, expPoint);
	}
}
