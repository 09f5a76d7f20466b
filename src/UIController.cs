using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the menu screens: puts up the screen's prefab for the current UI type, loads the next
/// scene behind the loading screen, plays the UI sounds and keeps the gamepad navigation graph.
/// </summary>
public class UIController : MonoBehaviour
{
	protected string prefab480;
	protected string prefab960;
	protected string prefab1024;
	protected GameObject prefabGO;
	protected bool isLoading = false;
	
	protected ArrayList navButtonList = new ArrayList();
	protected int navIndex = 0;
	protected UIButtonNavigation currentNav;
	
	// Put up by LoadLevelByName, it outlives the scene change; the next screen's Start takes it down.
	private static GameObject loadingScreen;
	
	public virtual void Awake()
	{
		string prefabName = prefab480;
		if(CONST.GAME_UI == UIType.UIRetina)
		{
			prefabName = prefab960;
		}
		else if(CONST.GAME_UI == UIType.UIIpad)
		{
			prefabName = prefab1024;
		}
		prefabGO = Instantiate(Resources.Load("Prefabs/UI/" + prefabName)) as GameObject;
		prefabGO.transform.parent = transform;
	}
	
	public virtual void Start()
	{
		if(loadingScreen != null)
		{
			Destroy(loadingScreen);
		}
	}
	
	public virtual void Update()
	{
	}
	
	public IEnumerator LoadLevelByName(string levelName)
	{
		isLoading = true;
		loadingScreen = new GameObject("LOADING_SCREEN");
		loadingScreen.AddComponent<LoadingScreenHandler>();
		// One frame for the loading screen to come up before the load.
		yield return null;
		Application.LoadLevel(levelName);
	}
	
	public void PlaySoundById(UISound sound)
	{
		UISoundController.GetInstance().PlaySound(sound);
	}
	
	public void AddNavButton(GameObject owner, GameObject left, GameObject right, GameObject up, GameObject down, string callBack)
	{
		navButtonList.Add(new UIButtonNavigation(owner, left, right, up, down, callBack));
	}
	
	/// <summary>
	/// The entry of owner's neighbour in that direction, or null when it has none.
	/// </summary>
	public UIButtonNavigation GetNavigationObject(GameObject owner, XperiaNavDirection direction)
	{
		GameObject next = null;
		foreach(UIButtonNavigation nav in navButtonList)
		{
			if(nav.owner == owner)
			{
				if(direction == XperiaNavDirection.XperiaLeft)
				{
					next = nav.left;
				}
				else if(direction == XperiaNavDirection.XperiaRight)
				{
					next = nav.right;
				}
				else if(direction == XperiaNavDirection.XperiaUp)
				{
					next = nav.up;
				}
				else
				{
					next = nav.down;
				}
			}
		}
		foreach(UIButtonNavigation nav in navButtonList)
		{
			if(next != null && nav.owner == next)
			{
				return nav;
			}
		}
		return null;
	}
}
