using UnityEngine;

/// <summary>
/// One button of the gamepad navigation graph: its neighbours (null for none) and the handler that
/// select runs.
/// </summary>
public class UIButtonNavigation
{
	public GameObject owner;
	public GameObject left;
	public GameObject right;
	public GameObject up;
	public GameObject down;
	public string callBack;
	
	public UIButtonNavigation(GameObject owner, GameObject left, GameObject right, GameObject up, GameObject down, string callBack)
	{
		this.owner = owner;
		this.left = left;
		this.right = right;
		this.up = up;
		this.down = down;
		this.callBack = callBack;
	}
}
