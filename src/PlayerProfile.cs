/// <summary>
/// Holds a player's name and EXP total, as PlayerProfileManager saves them.
/// </summary>
public class PlayerProfile
{
	public string Name;
	public int ExpPoint;
	
	public PlayerProfile(string name, int expPoint)
	{
		Name = name;
		ExpPoint = expPoint;
	}
}
