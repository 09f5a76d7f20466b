/*
 * Checks two jobs of DeviceSettingsController: choosing a DeviceClass from
 * iPhoneSettings.generation, and binding each level's textures to its materials and freeing them
 * again. The binding tests read the same Material objects that LoadLevelData changed, because
 * Resources keeps every loaded asset under its file path and hands the same object back on each
 * load. The static table of levels is the expected outcome for every material of each level. All
 * of this is static engine state, so a test that changes a global puts it back before asserting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeviceSettingsTests : GameTest
{
	/// <summary>
	/// The generation is put back to Unknown right after Start, so the assert shows that the class
	/// was fixed during the start. The new component is named "DeviceSettingsController" although
	/// its GameObject was created as "settings". Component.name reads gameObject.name, so the
	/// rename has to happen while AddComponent runs Awake and OnEnable.
	/// </summary>
	[Fact]
	public void TheStartGivesTheDeviceTheClassOfItsGeneration()
	{
		iPhoneSettings.generation = iPhoneGeneration.iPhone3G;
		Start();
		iPhoneSettings.generation = iPhoneGeneration.Unknown;
		Assert.Equal(DeviceClass.SlowDevice, CONST.DEVICE_CLASS);

		Assert.Equal("DeviceSettingsController", new GameObject("settings").AddComponent<DeviceSettingsController>().name);
	}

	[Fact]
	public void EachGenerationHasItsClassAndUnknownOnesAreUltra()
	{
		// DefineDeviceClass is called directly, with no boot, and CONST.DEVICE_CLASS is read after
		// each generation. Unknown is the one generation that maps to UltraDevice.
		Dictionary<iPhoneGeneration, DeviceClass> classes = new Dictionary<iPhoneGeneration, DeviceClass> {
			{ iPhoneGeneration.iPhone, DeviceClass.SlowestDevice }, { iPhoneGeneration.iPodTouch1Gen, DeviceClass.SlowestDevice },
			{ iPhoneGeneration.iPhone3G, DeviceClass.SlowDevice }, { iPhoneGeneration.iPodTouch2Gen, DeviceClass.SlowDevice },
			{ iPhoneGeneration.iPhone3GS, DeviceClass.MediumDevice }, { iPhoneGeneration.iPodTouch3Gen, DeviceClass.MediumDevice },
			{ iPhoneGeneration.iPhone4, DeviceClass.FastDevice }, { iPhoneGeneration.iPodTouch4Gen, DeviceClass.FastDevice },
			{ iPhoneGeneration.iPad1Gen, DeviceClass.FastDevice }, { iPhoneGeneration.Unknown, DeviceClass.UltraDevice } };
		foreach(KeyValuePair<iPhoneGeneration, DeviceClass> generation in classes)
		{
			iPhoneSettings.generation = generation.Key;
			DeviceSettingsController.DefineDeviceClass();
			Assert.Equal(generation.Value, CONST.DEVICE_CLASS);
		}
	}

	// Each material, its main texture and its lightmap (on _LightMap, or _LightTex for the characters).
	static readonly string[] levels = new string[] {
		"Alpha_material Alpha lightmap_alpha|BasketballCourt_material BasketballCourt lightmap_ground|CharLightmap_material - Char_Lightmap|" +
		"Ground_material Ground lightmap_ground|cover_material Cover_ground lightmap_ground|Props_material Props lightmap_alpha|" +
		"Ramps_material Ramps lightmap_alpha|Skybox Skybox lightmap_ground",
		"buildings_texture_material buildings_texture level2_lightmaps|Char_Lightmap_material - Char_Lightmap|" +
		"ground_texture_material ground_texture level2_lightmaps|lightbeams_texture_material lightbeams_texture -|" +
		"motel_texture_material motel_texture level2_lightmaps|pool_texture_material pool_texture level2_lightmaps|" +
		"props_texture_material props_texture level2_lightmaps|ramps_texture_material ramps_texture level2_lightmaps|Skybox Skybox level2_lightmaps",
		"alpha_texture_material alpha_texture lightmap2_texture|buildings_texture_material buildings_texture lightmap2_texture|" +
		"CharLightmap_material - Char_Lightmap|cover_material Cover_ground lightmap1_texture|ground_texture_material ground_texture lightmap1_texture|" +
		"props_texture_material props_texture lightmap2_texture|sidewalk_texture_material sidewalk_texture lightmap1_texture|" +
		"skybox_texture skybox_texture lightmap2_texture",
		"Alpha_material Alpha LightMap_props|Buildings_material Buildings LightMap_props|CharLightmap_material - Char_Lightmap|" +
		"Ground_material Ground LightMap_ground|Junk_material Junk LightMap_props|Props_material Props LightMap_props|" +
		"Skybox_material Skybox LightMap_props|Vehicles Vehicles LightMap_props",
		"buildings_texture_material buildings_texture lightmap_ground|ceiling_material ceiling_texture lightmap_props|" +
		"CharLightmap_material - Char_Lightmap|ground_texture_material ground_texture lightmap_ground|" +
		"props_texture_material props_texture lightmap_props|ramps_texture ramps_texture lightmap_props",
		"alpha_material alpha_texture lightmap_all|char_Lightmap_material - Char_Lightmap|ground_material ground_texture lightmap_all|" +
		"props_material props_texture lightmap_all|ramps_material ramps_texture lightmap_all|skybox_material skybox_texture lightmap_all|" +
		"terrain_material terrain_texture lightmap_all|various_texture various_texture lightmap_all" };

	/// <summary>
	/// Loads every Material under the level's folder. The cache makes these the very objects
	/// LoadLevelData filled.
	/// </summary>
	static Material[] Materials(int level)
	{
		return Resources.LoadAll("Materials/levels/" + CONST.LEVEL_DIR_NAME[level], typeof(Material)).Cast<Material>().ToArray();
	}

	/// <summary>
	/// A missing texture reads as "-", as in the table: for instance, a CharLightmap material has
	/// no main texture.
	/// </summary>
	static string Name(Texture texture)
	{
		return texture == null ? "-" : texture.name;
	}

	/// <summary>
	/// Each of the six table strings lists "material main lightmap" entries separated by '|'.
	/// </summary>
	[Fact]
	public void LoadLevelDataBindsEachLevelsTexturesToItsMaterialsByName()
	{
		for(int level = 0; level < 6; level++)
		{
			DeviceSettingsController.LoadLevelData(level);
			// The lightmap is read from _LightMap when the material has that property, and
			// otherwise from _LightTex. A material with neither gets null and so "-", as
			// lightbeams_texture_material does.
			IEnumerable<string> bound = Materials(level).Select(m => m.name + " " + Name(m.GetTexture("_MainTex")) + " " +
				Name(m.GetTexture(m.HasProperty("_LightMap") ? "_LightMap" : "_LightTex")));
			// Both sides are sorted, so the order in which LoadAll finds the files does not
			// matter.
			Assert.Equal(levels[level].Split('|').OrderBy(s => s), bound.OrderBy(s => s));
		}
	}

	[Fact]
	public void UnloadLevelDataClearsTheMaterialsAndFreesTheTextures()
	{
		DeviceSettingsController.LoadLevelData(1);
		Material[] materials = Materials(1);
		Texture motel = materials.First(m => m.name == "motel_texture_material").GetTexture("_MainTex");
		// Assert.Same shows that the material holds the cached texture and not a copy.
		Assert.Same(motel, Utils.LoadTexture("Textures/levels/level_2/motel/motel_texture"));

		DeviceSettingsController.UnloadLevelData(1);
		// The ?? chain gives null only when all three texture slots are empty.
		Assert.All(materials, m => Assert.Null(m.GetTexture("_MainTex") ?? m.GetTexture("_LightMap") ?? m.GetTexture("_LightTex")));
		// A different object comes back only if the cached texture was dropped from Resources when
		// the level was unloaded.
		Assert.NotSame(motel, Utils.LoadTexture("Textures/levels/level_2/motel/motel_texture"));
	}
}
