/// <summary>
/// Holds the game-wide enums and the constants the menus read: device speed classes, UI layouts,
/// game modes and, in CONST, the scene names, saved-setting keys, store product ids and level
/// texture folders. The three static fields GAME_UI, GAME_MODE and DEVICE_CLASS are writable and
/// shared by every scene. UIController.Awake reads GAME_UI to pick the screen prefab: the 960 one
/// for UIRetina, the 1024 one for UIIpad and the 480 one otherwise. The scene names are what
/// Application.LoadLevel takes and what Program.BuildScene matches, and PlayerProfileManager keeps
/// the name and EXP under two of the keys.
/// </summary>
public enum DeviceClass
{
	SlowestDevice,
	SlowDevice,
	MediumDevice,
	FastDevice,
	UltraDevice
}

public enum UIType
{
	UIIphone,
	UIRetina,
	UIIpad,
	UIOthers
}

public enum GameMode
{
	Career,
	FreeSkate
}

/// <summary>
/// Game-wide settings: scene names, PlayerPrefs keys, store product ids, the UI layout and the level
/// texture folders.
/// </summary>
public class CONST
{
	// Scenes
	public const string MAIN_MENU = "MAIN_MENU";
	public const string SKATE_SHOP = "SKATE_SHOP";
	/// <summary>
	/// Program.BuildScene builds only MAIN_MENU and SKATE_SHOP, so loading this name or either of
	/// the two below only prints a message there.
	/// </summary>
	public const string CHARA_MOD = "CHARA_MOD";
	public const string OPTION_MENU = "OPTION_MENU";
	public const string LEADER_BOARD = "LEADER_BOARD";
	
	// PlayerPrefs keys
	public const string KEY_LOADING_INDEX = "LOADING_INDEX";
	public const string KEY_PREV_SCENE = "PREV_SCENE";
	/// <summary>
	/// An empty saved name means no profile, so GetCurrentProfile returns null and never reads
	/// PROFILE_EXP.
	/// </summary>
	public const string KEY_PROFILE_NAME = "PROFILE_NAME";
	public const string KEY_PROFILE_EXP = "PROFILE_EXP";
	
	// In-app products
	public const string BUNDEL1 = "exp_200";
	public const string BUNDEL2 = "exp_500";
	public const string BUNDEL3 = "exp_800";
	public const string BUNDEL4 = "exp_1150";
	public const string BUNDEL5 = "package_1";
	public const string BUNDEL6 = "package_2";
	public const string BUNDEL7 = "exp_unlimited";
	public const string BUNDEL8 = "unlock_all";
	public const float IAP_TIME_OUT = 30f;
	
	/// <summary>
	/// Starts as UIIphone, so UIController.Awake uses prefab480 until this is changed; UIOthers
	/// also falls through to prefab480.
	/// </summary>
	public static UIType GAME_UI = UIType.UIIphone;
	public static GameMode GAME_MODE = GameMode.Career;
	public static DeviceClass DEVICE_CLASS = DeviceClass.FastDevice;
	public const bool CHECK_LICENSE = true;
	
	// Layouts are made for 480x320.
	public const float WIDTH_RATIO = 1f;
	public const float HEIGHT_RATIO = 1f;
	
	// Level textures: LEVEL_TEX_ROOT + LEVEL_DIR_NAME[level] + "/" + sub-folder + "/" + file
	public const string LEVEL_TEX_ROOT = "Textures/levels/";
	/// <summary>
	/// Index 0 is level_1 and index 5 is level_6, and any index from 6 up throws. For example,
	/// LEVEL_TEX_ROOT + LEVEL_DIR_NAME[1] + "/" + "pool" + "/" + file gives
	/// "Textures/levels/level_2/pool/" followed by the file.
	/// </summary>
	public static readonly string[] LEVEL_DIR_NAME = new string[6]{"level_1", "level_2", "level_3", "level_4", "level_5", "level_6"};
	
	public const string L1_ALPHA_PATH = "alpha";
	public const string L1_COURT_PATH = "court";
	public const string L1_CHAR_LM_PATH = "char_lightmap";
	public const string L1_GROUND_PATH = "ground";
	public const string L1_COVER_GROUND = "cover";
	public const string L1_LM_ALPHA = "lightmaps";
	/// <summary>
	/// L1_LM_ALPHA and L1_LM_GROUND name the same folder, so both build the same path.
	/// </summary>
	public const string L1_LM_GROUND = "lightmaps";
	public const string L1_PROPS_PATH = "props";
	public const string L1_RAMPS_PATH = "ramps";
	public const string L1_SKYBOX_PATH = "skybox";
	
	public const string L2_BUILDING_PATH = "buildings";
	public const string L2_CHAR_LM_PATH = "char_lightmap";
	public const string L2_GROUND_PATH = "ground";
	public const string L2_LM_PATH = "lightmaps";
	public const string L2_LIGHTBEAM_PATH = "lightbeams";
	public const string L2_MOTEL_PATH = "motel";
	public const string L2_POOL_PATH = "pool";
	public const string L2_PROPS_PATH = "props";
	public const string L2_RAMPS_PATH = "ramps";
	public const string L2_SKYBOX_PATH = "skybox";
	
	public const string L3_ALPHA_PATH = "alpha";
	public const string L3_BUILDING_PATH = "buildings";
	public const string L3_CHAR_LM_PATH = "char_lightmap";
	public const string L3_COVER_GROUND = "cover";
	public const string L3_GROUND_PATH = "ground";
	public const string L3_LM1_PATH = "lightmaps";
	public const string L3_LM2_PATH = "lightmaps";
	public const string L3_PROPS_PATH = "props";
	public const string L3_SIDEWALK_PATH = "sidewalk";
	public const string L3_SKYBOX_PATH = "skybox";
	
	public const string L4_ALPHA_PATH = "alpha";
	public const string L4_BUILDING_PATH = "buildings";
	public const string L4_CHAR_LM_PATH = "char_lightmap";
	public const string L4_GROUND_PATH = "ground";
	public const string L4_JUNK = "junk";
	public const string L4_LM_GROUND = "lightmaps";
	public const string L4_LM_PROPS = "lightmaps";
	public const string L4_PROPS_PATH = "props";
	public const string L4_VEHICLE_PATH = "vehicles";
	public const string L4_SKYBOX_PATH = "skybox";
	
	public const string L5_BUILDING_PATH = "buildings";
	public const string L5_CEILING_PATH = "ceiling";
	public const string L5_CHAR_LM_PATH = "char_lightmap";
	public const string L5_GROUND_PATH = "ground";
	public const string L5_LM_GROUND = "lightmaps";
	public const string L5_LM_PROPS = "lightmaps";
	public const string L5_PROPS_PATH = "props";
	public const string L5_RAMPS_PATH = "ramps";
	
	public const string L6_ALPHA_PATH = "alpha";
	public const string L6_CHAR_LM_PATH = "char_lightmap";
	public const string L6_GROUND_PATH = "ground";
	public const string L6_LM_ALL = "lightmaps";
	public const string L6_PROPS_PATH = "props";
	public const string L6_RAMPS_PATH = "ramps";
	public const string L6_SKYBOX_PATH = "skybox";
	public const string L6_TERRAIN_PATH = "terrain";
	public const string L6_VARIOUS_PATH = "various";
}
