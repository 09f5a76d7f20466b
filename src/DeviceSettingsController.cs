/*
 * Sorts the running iOS device into a speed tier and binds each level's textures to that level's
 * materials. DefineDeviceClass does not return its tier; it writes it into the shared static
 * CONST.DEVICE_CLASS. LoadLevelData loads every Material under "Materials/levels/" plus the
 * level's folder name. It then loads that level's textures from under CONST.LEVEL_TEX_ROOT and
 * assigns them to shader slots according to substrings of each material's name. UnloadLevelData
 * reloads the same material set for an index and clears those slots, then asks
 * Resources.UnloadUnusedAssets to free the textures that are no longer referenced.
 */
using UnityEngine;
using System;


public class DeviceSettingsController : MonoBehaviour
{
	/// <summary>
	/// GetType() gives the runtime type, so the GameObject is renamed to
	/// "DeviceSettingsController", or to a subclass's name when a subclass is attached.
	/// </summary>
	void Awake()
	{
		gameObject.name = GetType().ToString();
	}


	/// <summary>
	/// The tier is written into the static CONST.DEVICE_CLASS rather than returned, so anything
	/// that reads that field sees a tier only after this runs.
	/// </summary>
	public static void DefineDeviceClass()
	{
        // The checks run in order from oldest to newest hardware and stop at the first match.
        // First-generation iPhone and iPod touch map to SlowestDevice, 3G and second-generation
        // iPod to SlowDevice, 3GS and third-generation iPod to MediumDevice, and iPhone 4,
        // fourth-generation iPod and first iPad to FastDevice.
        if (iPhoneSettings.generation == iPhoneGeneration.iPhone)
        {
            CONST.DEVICE_CLASS = DeviceClass.SlowestDevice;
        }
        else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen)
        {
            CONST.DEVICE_CLASS = DeviceClass.SlowestDevice;
        }
        else if (iPhoneSettings.generation == iPhoneGeneration.iPhone3G)
        {
            CONST.DEVICE_CLASS = DeviceClass.SlowDevice;
        }
        else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen)
        {
            CONST.DEVICE_CLASS = DeviceClass.SlowDevice;
        }
        else if (iPhoneSettings.generation == iPhoneGeneration.iPhone3GS)
        {
            CONST.DEVICE_CLASS = DeviceClass.MediumDevice;
        }
        else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen)
        {
			CONST.DEVICE_CLASS = DeviceClass.MediumDevice;
        }
        else if (iPhoneSettings.generation == iPhoneGeneration.iPhone4 || iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen || iPhoneSettings.generation == iPhoneGeneration.iPad1Gen)
        {
			CONST.DEVICE_CLASS = DeviceClass.FastDevice;
        }
        else //all other devices, assume these devices outperform all other known devices
        {
			// Any generation value not tested above reaches this branch, including an unknown one,
			// so a new slow device would still be ranked UltraDevice unless it gets its own test.
			CONST.DEVICE_CLASS = DeviceClass.UltraDevice;
        }
	}








	/// <summary>
	/// levelIndex selects both the material folder through CONST.LEVEL_DIR_NAME and a texture set.
	/// Indexes 0 to 4 use the L1 to L5 constants, and every other index that exists in
	/// LEVEL_DIR_NAME falls to the final branch with the L6 constants. An index outside
	/// LEVEL_DIR_NAME fails at the first lookup, before anything is loaded.
	/// </summary>
	public static void LoadLevelData(int levelIndex)
	{
		RRDebug.Log("Materials/levels/" + CONST.LEVEL_DIR_NAME[levelIndex]);
		// LoadAll filtered by typeof(Material) returns an Object[], and the foreach loops below
		// cast each element to Material. An empty folder gives an empty array: the textures are
		// still loaded, but no material receives them.
		UnityEngine.Object[] mats = Resources.LoadAll("Materials/levels/" + CONST.LEVEL_DIR_NAME[levelIndex], typeof(Material));		
		RRDebug.Log("Total Loaded Material count: " + mats.Length);

		if(levelIndex == 0)
		{
			// Each branch builds the texture path as root, then folder name, then a trailing
			// slash. Every texture file name is appended after its own subfolder constant, so
			// level 0's court texture resolves to root + folder + "/" + L1_COURT_PATH +
			// "/BasketballCourt".
			string path = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[levelIndex] + "/";

			// Each texture is loaded once, before the loop, and the same instance is shared by
			// every material that matches. After the method returns, only the materials hold these
			// textures.
			Texture alpha_tex = Utils.LoadTexture(path + CONST.L1_ALPHA_PATH + "/Alpha");
			Texture court_tex = Utils.LoadTexture(path + CONST.L1_COURT_PATH + "/BasketballCourt");
			Texture charLM_tex = Utils.LoadTexture(path + CONST.L1_CHAR_LM_PATH + "/Char_Lightmap");
			Texture ground_tex = Utils.LoadTexture(path + CONST.L1_GROUND_PATH + "/Ground");
            Texture cover_ground_tex = Utils.LoadTexture(path + CONST.L1_COVER_GROUND + "/Cover_ground");
			Texture lm_alpha_tex = Utils.LoadTexture(path + CONST.L1_LM_ALPHA + "/lightmap_alpha");
			Texture lm_ground_tex = Utils.LoadTexture(path + CONST.L1_LM_GROUND + "/lightmap_ground");
			Texture props_tex = Utils.LoadTexture(path + CONST.L1_PROPS_PATH + "/Props");
			Texture ramps_tex = Utils.LoadTexture(path + CONST.L1_RAMPS_PATH + "/Ramps");
			Texture skybox_tex = Utils.LoadTexture(path + CONST.L1_SKYBOX_PATH + "/Skybox");
	    
	    	// Materials are matched by a case-sensitive substring test, and the first test that
	    	// succeeds wins, so the order of the tests matters. A material that matches none of
	    	// them, such as a newly added one, gets the skybox texture and the ground lightmap.
	    	foreach(Material mat in mats)
			{
				// Level 0 uses two lightmaps. The alpha, props and ramps materials take
				// lm_alpha_tex; the court, ground, cover and fallback materials take
				// lm_ground_tex.
				if(mat.name.IndexOf("Alpha_material") > -1)
				{
					mat.SetTexture("_MainTex", alpha_tex);
					mat.SetTexture("_LightMap", lm_alpha_tex);
				}
				else if(mat.name.IndexOf("BasketballCourt_material") > -1)
				{
					mat.SetTexture("_MainTex", court_tex);
					mat.SetTexture("_LightMap", lm_ground_tex);
				}
				else if(mat.name.IndexOf("CharLightmap_material") > -1)
				{
					// Character lightmap materials receive only the "_LightTex" slot, with no main
					// texture.
					mat.SetTexture("_LightTex", charLM_tex);
				}
				else if(mat.name.IndexOf("Ground_material") > -1)
				{
					mat.SetTexture("_MainTex", ground_tex);
					mat.SetTexture("_LightMap", lm_ground_tex);
				}
				else if(mat.name.IndexOf("cover_material") > -1)
				{
					mat.SetTexture("_MainTex", cover_ground_tex);
					mat.SetTexture("_LightMap", lm_ground_tex);
				}
				else if(mat.name.IndexOf("Props_material") > -1)
				{
					mat.SetTexture("_MainTex", props_tex);
					mat.SetTexture("_LightMap", lm_alpha_tex);
				}
				else if(mat.name.IndexOf("Ramps_material") > -1)
				{
					mat.SetTexture("_MainTex", ramps_tex);
					mat.SetTexture("_LightMap", lm_alpha_tex);
				}
				else
				{
					mat.SetTexture("_MainTex", skybox_tex);
					mat.SetTexture("_LightMap", lm_ground_tex);
				}
			}
		}
		else if(levelIndex == 1)
		{
			string path = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[levelIndex] + "/";

			Texture buildings_tex = Utils.LoadTexture(path + CONST.L2_BUILDING_PATH + "/buildings_texture");
			Texture charLM_tex = Utils.LoadTexture(path + CONST.L2_CHAR_LM_PATH + "/Char_Lightmap");
			Texture ground_tex = Utils.LoadTexture(path + CONST.L2_GROUND_PATH + "/ground_texture");
			Texture lm_tex = Utils.LoadTexture(path + CONST.L2_LM_PATH + "/level2_lightmaps");
			Texture lightbeam_tex = Utils.LoadTexture(path + CONST.L2_LIGHTBEAM_PATH + "/lightbeams_texture");
			Texture motel_tex = Utils.LoadTexture(path + CONST.L2_MOTEL_PATH + "/motel_texture");
			Texture pool_tex = Utils.LoadTexture(path + CONST.L2_POOL_PATH + "/pool_texture");
			Texture props_tex = Utils.LoadTexture(path + CONST.L2_PROPS_PATH + "/props_texture");
			Texture ramps_tex = Utils.LoadTexture(path + CONST.L2_RAMPS_PATH + "/ramps_texture");
			Texture skybox_tex = Utils.LoadTexture(path + CONST.L2_SKYBOX_PATH + "/Skybox");
	    
	    	// In level 1 a single lightmap, lm_tex, serves every material that takes one. The
	    	// lightbeam material gets only a main texture, and the character material gets only
	    	// "_LightTex".
	    	foreach(Material mat in mats)
			{
				if(mat.name.IndexOf("buildings_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", buildings_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("Char_Lightmap_material") > -1)
				{
					// Level 1 tests for "Char_Lightmap_material" with an underscore, while the
					// other levels test for "CharLightmap_material", so the material names must
					// follow each level's own spelling.
					mat.SetTexture("_LightTex", charLM_tex);
				}
				else if(mat.name.IndexOf("ground_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", ground_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("lightbeams_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", lightbeam_tex);
				}
				else if(mat.name.IndexOf("motel_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", motel_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("pool_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", pool_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("props_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", props_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("ramps_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", ramps_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else
				{
					mat.SetTexture("_MainTex", skybox_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
			}
		}
		else if(levelIndex == 2)
		{
			string path = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[levelIndex] + "/";

			Texture alpha_tex = Utils.LoadTexture(path + CONST.L3_ALPHA_PATH + "/alpha_texture");
			Texture buildings_tex = Utils.LoadTexture(path + CONST.L3_BUILDING_PATH + "/buildings_texture");
			Texture charLM_tex = Utils.LoadTexture(path + CONST.L3_CHAR_LM_PATH + "/Char_Lightmap");
			Texture cover_ground_tex = Utils.LoadTexture(path + CONST.L3_COVER_GROUND + "/Cover_ground");
			Texture ground_tex = Utils.LoadTexture(path + CONST.L3_GROUND_PATH + "/ground_texture");
			Texture lm1_tex = Utils.LoadTexture(path + CONST.L3_LM1_PATH + "/lightmap1_texture");
			Texture lm2_tex = Utils.LoadTexture(path + CONST.L3_LM2_PATH + "/lightmap2_texture");
			Texture props_tex = Utils.LoadTexture(path + CONST.L3_PROPS_PATH + "/props_texture");
			Texture walk_tex = Utils.LoadTexture(path + CONST.L3_SIDEWALK_PATH + "/sidewalk_texture");
			Texture skybox_tex = Utils.LoadTexture(path + CONST.L3_SKYBOX_PATH + "/skybox_texture");
	    
	    	// Level 2 splits its lightmaps. Cover, ground and sidewalk materials take lm1_tex;
	    	// alpha, buildings, props and the fallback take lm2_tex.
	    	foreach(Material mat in mats)
			{
				if(mat.name.IndexOf("alpha_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", alpha_tex);
					mat.SetTexture("_LightMap", lm2_tex);
				}
				else if(mat.name.IndexOf("buildings_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", buildings_tex);
					mat.SetTexture("_LightMap", lm2_tex);
				}
				else if(mat.name.IndexOf("CharLightmap_material") > -1)
				{
					mat.SetTexture("_LightTex", charLM_tex);
				}
				else if(mat.name.IndexOf("cover_material") > -1)
				{
					mat.SetTexture("_MainTex", cover_ground_tex);
					mat.SetTexture("_LightMap", lm1_tex);
				}
				else if(mat.name.IndexOf("ground_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", ground_tex);
					mat.SetTexture("_LightMap", lm1_tex);
				}
				else if(mat.name.IndexOf("props_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", props_tex);
					mat.SetTexture("_LightMap", lm2_tex);
				}
				else if(mat.name.IndexOf("sidewalk_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", walk_tex);
					mat.SetTexture("_LightMap", lm1_tex);
				}
				else
				{
					mat.SetTexture("_MainTex", skybox_tex);
					mat.SetTexture("_LightMap", lm2_tex);
				}
			}		
		}
		else if(levelIndex == 3)
		{
			string path = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[levelIndex] + "/";

			Texture alpha_tex = Utils.LoadTexture(path + CONST.L4_ALPHA_PATH + "/Alpha");
			Texture buildings_tex = Utils.LoadTexture(path + CONST.L4_BUILDING_PATH + "/Buildings");
			Texture charLM_tex = Utils.LoadTexture(path + CONST.L4_CHAR_LM_PATH + "/Char_Lightmap");
			Texture ground_tex = Utils.LoadTexture(path + CONST.L4_GROUND_PATH + "/Ground");
			Texture junk_tex = Utils.LoadTexture(path + CONST.L4_JUNK + "/Junk");
			Texture lm_ground_tex = Utils.LoadTexture(path + CONST.L4_LM_GROUND + "/LightMap_ground");
			Texture lm_props_tex = Utils.LoadTexture(path + CONST.L4_LM_PROPS + "/LightMap_props");
			Texture props_tex = Utils.LoadTexture(path + CONST.L4_PROPS_PATH + "/Props");
			Texture vehicle_tex = Utils.LoadTexture(path + CONST.L4_VEHICLE_PATH + "/Vehicles");
			Texture skybox_tex = Utils.LoadTexture(path + CONST.L4_SKYBOX_PATH + "/Skybox");
	    
	    	// Level 3 tests for the skybox explicitly. Its fallback branch assigns the vehicle
	    	// texture, so any unmatched material there looks like a vehicle rather than the sky.
	    	foreach(Material mat in mats)
			{
				if(mat.name.IndexOf("Alpha_material") > -1)
				{
					mat.SetTexture("_MainTex", alpha_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
				else if(mat.name.IndexOf("Buildings_material") > -1)
				{
					mat.SetTexture("_MainTex", buildings_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
				else if(mat.name.IndexOf("CharLightmap_material") > -1)
				{
					mat.SetTexture("_LightTex", charLM_tex);
				}
				else if(mat.name.IndexOf("Ground_material") > -1)
				{
					mat.SetTexture("_MainTex", ground_tex);
					mat.SetTexture("_LightMap", lm_ground_tex);
				}
				else if(mat.name.IndexOf("Junk_material") > -1)
				{
					mat.SetTexture("_MainTex", junk_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
				else if(mat.name.IndexOf("Props_material") > -1)
				{
					mat.SetTexture("_MainTex", props_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
				else if(mat.name.IndexOf("Skybox_material") > -1)
				{
					mat.SetTexture("_MainTex", skybox_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
				else
				{
					mat.SetTexture("_MainTex", vehicle_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
			}		
		}
		else if(levelIndex == 4)
		{
			string path = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[levelIndex] + "/";

			Texture buildings_tex = Utils.LoadTexture(path + CONST.L5_BUILDING_PATH + "/buildings_texture");
			Texture ceiling_tex = Utils.LoadTexture(path + CONST.L5_CEILING_PATH + "/ceiling_texture");
			Texture charLM_tex = Utils.LoadTexture(path + CONST.L5_CHAR_LM_PATH + "/Char_Lightmap");
			Texture ground_tex = Utils.LoadTexture(path + CONST.L5_GROUND_PATH + "/ground_texture");
			Texture lm_ground_tex = Utils.LoadTexture(path + CONST.L5_LM_GROUND + "/lightmap_ground");
			Texture lm_props_tex = Utils.LoadTexture(path + CONST.L5_LM_PROPS + "/lightmap_props");
			Texture props_tex = Utils.LoadTexture(path + CONST.L5_PROPS_PATH + "/props_texture");
			Texture ramps_tex = Utils.LoadTexture(path + CONST.L5_RAMPS_PATH + "/ramps_texture");
	    
	    	// Level 4 loads no skybox texture. Unmatched materials get the ramps texture, and
	    	// buildings and ground share lm_ground_tex while ceiling, props and ramps use
	    	// lm_props_tex.
	    	foreach(Material mat in mats)
			{
				if(mat.name.IndexOf("buildings_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", buildings_tex);
					mat.SetTexture("_LightMap", lm_ground_tex);
				}
				else if(mat.name.IndexOf("ceiling_material") > -1)
				{
					mat.SetTexture("_MainTex", ceiling_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
				else if(mat.name.IndexOf("CharLightmap_material") > -1)
				{
					mat.SetTexture("_LightTex", charLM_tex);
				}
				else if(mat.name.IndexOf("ground_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", ground_tex);
					mat.SetTexture("_LightMap", lm_ground_tex);
				}
				else if(mat.name.IndexOf("props_texture_material") > -1)
				{
					mat.SetTexture("_MainTex", props_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
				else
				{
					mat.SetTexture("_MainTex", ramps_tex);
					mat.SetTexture("_LightMap", lm_props_tex);
				}
			}		
		}
		else
		{
			// Every index not handled above takes this branch, so each extra level added to
			// LEVEL_DIR_NAME would be textured with the L6 set until it gets a branch of its own.
			string path = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[levelIndex] + "/";

			Texture alpha_tex = Utils.LoadTexture(path + CONST.L6_ALPHA_PATH + "/alpha_texture");
			Texture charLM_tex = Utils.LoadTexture(path + CONST.L6_CHAR_LM_PATH + "/Char_Lightmap");
			Texture ground_tex = Utils.LoadTexture(path + CONST.L6_GROUND_PATH + "/ground_texture");
			Texture lm_tex = Utils.LoadTexture(path + CONST.L6_LM_ALL + "/lightmap_all");
			Texture props_tex = Utils.LoadTexture(path + CONST.L6_PROPS_PATH + "/props_texture");
			Texture ramps_tex = Utils.LoadTexture(path + CONST.L6_RAMPS_PATH + "/ramps_texture");
			Texture skybox_tex = Utils.LoadTexture(path + CONST.L6_SKYBOX_PATH + "/skybox_texture");
			Texture terrain_tex = Utils.LoadTexture(path + CONST.L6_TERRAIN_PATH + "/terrain_texture");
			Texture various_tex = Utils.LoadTexture(path + CONST.L6_VARIOUS_PATH + "/various_texture");
	    
	    	foreach(Material mat in mats)
			{
				// This set uses lowercase names, and the character material is matched by
				// "char_Lightmap" without a "_material" suffix. Unmatched materials fall through
				// to various_tex, and all of them share the one lm_tex.
				if(mat.name.IndexOf("alpha_material") > -1)
				{
					mat.SetTexture("_MainTex", alpha_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("char_Lightmap") > -1)
				{
					mat.SetTexture("_LightTex", charLM_tex);
				}
				else if(mat.name.IndexOf("ground_material") > -1)
				{
					mat.SetTexture("_MainTex", ground_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("props_material") > -1)
				{
					mat.SetTexture("_MainTex", props_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("ramps_material") > -1)
				{
					mat.SetTexture("_MainTex", ramps_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("skybox_material") > -1)
				{
					mat.SetTexture("_MainTex", skybox_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else if(mat.name.IndexOf("terrain_material") > -1)
				{
					mat.SetTexture("_MainTex", terrain_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
				else
				{
					mat.SetTexture("_MainTex", various_tex);
					mat.SetTexture("_LightMap", lm_tex);
				}
			}		
		}
	}




	/// <summary>
	/// This needs the same levelIndex that was passed to LoadLevelData, because it clears only the
	/// materials in that level's folder.
	/// </summary>
	public static void UnloadLevelData(int levelIndex)
	{
		// Reloading through Resources.LoadAll gives the same material assets that LoadLevelData
		// changed, so no list of them has to be kept between the two calls.
		UnityEngine.Object[] mats = Resources.LoadAll("Materials/levels/" + CONST.LEVEL_DIR_NAME[levelIndex], typeof(Material));
	
		foreach(Material mat in mats)
		{
			// "_MainTex" is cleared on every material without a HasProperty check, unlike the
			// lightmap slots below.
			mat.SetTexture("_MainTex", null);
			// Only one lightmap slot is cleared per material: "_LightMap" if present, otherwise
			// "_LightTex". A material with both keeps its "_LightTex" texture.
			if(mat.HasProperty("_LightMap"))
			{
				mat.SetTexture("_LightMap", null);
			}
			else if(mat.HasProperty("_LightTex"))
			{
				mat.SetTexture("_LightTex", null);
			}
		}
		
		// Clearing the slots first is what drops the last references from these materials, so that
		// UnloadUnusedAssets can treat the textures as unused. The call returns an AsyncOperation
		// that is ignored here, so the memory is released after this method has returned, not
		// before.
		Resources.UnloadUnusedAssets();
	}
}
