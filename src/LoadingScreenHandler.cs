/*
 * Shows a loading screen that survives scene loads and rotates through four loading images for the
 * current UI type. Awake reads the last index from PlayerPrefs, advances it, instantiates the
 * matching prefab as a child and saves the new index. Start then sets the TIPS text to a random
 * tip.
 */
using UnityEngine;

public class LoadingScreenHandler : MonoBehaviour
{
	private string IPHONE_PREFAB	= "Prefabs/UI/_LoadingScreen/480/LOADING_0";
	private string RETINA_PREFAB	= "Prefabs/UI/_LoadingScreen/960/LOADING_0";
	private string IPAD_PREFAB	    = "Prefabs/UI/_LoadingScreen/1024/LOADING_0";
	private string OTHERS_PREFAB	= "Prefabs/UI/_LoadingScreen/other/LOAING_0";
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		int previousIndex = PlayerPrefs.GetInt(CONST.KEY_LOADING_INDEX, 0);
		// prefabNum stays in 0..3 and the resource suffix is prefabNum+1, so 1..4. On the first
		// run the stored default of 0 gives prefabNum 1 and suffix 2. A stored 3 wraps to 0, which
		// gives suffix 1.
		int prefabNum = (previousIndex+1)%4;
		RRDebug.Log(prefabNum);
		
		GameObject prefab = null;
		if(CONST.GAME_UI == UIType.UIIphone)
		{
			prefab = Instantiate(Resources.Load(IPHONE_PREFAB + (prefabNum +1).ToString ())) as GameObject;
		}
		else if(CONST.GAME_UI == UIType.UIRetina)
		{
			prefab = Instantiate(Resources.Load(RETINA_PREFAB + (prefabNum +1).ToString ())) as GameObject;
		}
		else if(CONST.GAME_UI == UIType.UIIpad)
		{
			prefab = Instantiate(Resources.Load(IPAD_PREFAB+ (prefabNum +1).ToString ())) as GameObject;
		} 
		else
		{
			prefab = Instantiate(Resources.Load(OTHERS_PREFAB + (prefabNum +1).ToString ())) as GameObject;
		}
		// Parenting to this object makes the screen persist with it across scene loads.
		prefab.transform.parent = transform;
		PlayerPrefs.SetInt(CONST.KEY_LOADING_INDEX, prefabNum);
	}
	
	void Start()
	{
		Random.seed = Time.frameCount;
		GameObject targetGO = Utils.FindChildByName(gameObject, "TIPS");
		SpriteText st = targetGO.GetComponent<SpriteText>();
		// Random.Range with int bounds excludes the upper bound, so the index is always a valid
		// tip.
		st.Text = EN_LANG.TIPS_STRING[Random.Range(0,EN_LANG.TIPS_STRING.Length)].ToUpper();
		
	}
	
	
}
