// Stand-in for the EZGUI SpriteText control: its text, and Hide, which shows or hides it.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	private bool hidden = false;

	public void Hide(bool hide)
	{
		hidden = hide;
	}

	public bool IsHidden()
	{
		return hidden;
	}
}
