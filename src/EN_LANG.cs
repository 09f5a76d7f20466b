/// <summary>
/// The English texts of the menus and popups.
/// </summary>
public class EN_LANG
{
	/// <summary>
	/// Four tips at indexes 0 to 3; an index of 4 or more throws IndexOutOfRangeException.
	/// </summary>
	public static readonly string[] TIPS_STRING = new string[]
	{
		"Hold the board steady before you land a trick.",
		"Free Skate lets you practise every park without a timer.",
		"Earn EXP in Career mode to unlock new skaters.",
		"Grind the rails for a bigger combo."
	};
	
	public const string INVALID_APP = "This copy of the game could not be verified. Please get it from the store.";
	public const string WARNING_TEXT = "WARNING";
	/// <summary>
	/// Worded as a question for the YES and NO popup, where YES closes it and calls back and NO
	/// only closes it.
	/// </summary>
	public const string QUIT_APP = "Do you want to quit the game?";
	public const string BUY_EXP_TITLE = "BUY EXP";
	public const string ITEM_PURCHASE_TITLE = "SKATE PACKS";
	public const string IN_APP_ERROR = "The purchase could not be completed.";
}
