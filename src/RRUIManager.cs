/// <summary>
/// Locks the buttons while a purchase is under way.
/// </summary>
public class RRUIManager
{
	public static RRUIManager instance = new RRUIManager();
	public bool inputLocked = false;
	
	public void LockInput()
	{
		inputLocked = true;
	}
	
	public void UnlockInput()
	{
		inputLocked = false;
	}
}
