// Stand-in for Unity's Resources and its assets (Material, Texture, AudioClip, prefabs). It reads
// the files under Resources/ in the output folder; a path has no extension. A .prefab lists one
// GameObject a line, a tab a level deeper, its name then its component class names. A .mat lists its
// shader's texture properties. Any other file is a blank Texture, or an AudioClip for .ogg.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		private readonly string[] properties;
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		internal Material(string[] properties)
		{
			this.properties = properties;
		}

		public bool HasProperty(string propertyName)
		{
			return properties.Contains(propertyName);
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			if(HasProperty(propertyName))
			{
				textures[propertyName] = texture;
			}
		}

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}

		internal bool Holds(Object texture)
		{
			return textures.ContainsValue((Texture)texture);
		}
	}

	internal class PrefabAsset : Object
	{
		private readonly string[] lines;

		internal PrefabAsset(string[] lines)
		{
			this.lines = lines;
		}

		internal GameObject Build()
		{
			List<GameObject> path = new List<GameObject>();
			foreach(string line in lines.Where(l => l.Trim().Length > 0))
			{
				int depth = line.Length - line.TrimStart('\t').Length;
				string[] words = line.Trim().Split(' ');
				GameObject go = new GameObject(words[0]);
				path.RemoveRange(depth, path.Count - depth);
				if(depth > 0)
				{
					go.transform.parent = path[depth - 1].transform;
				}
				path.Add(go);
				foreach(string componentName in words.Skip(1))
				{
					go.AddComponent(typeof(PrefabAsset).Assembly.GetType(componentName));
				}
			}
			return path[0];
		}
	}

	public static class Resources
	{
		// Loaded assets are kept, so every load hands back the same object.
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			string folder = Path.Combine(Root, Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : LoadFile(file);
		}

		public static Object[] LoadAll(string path, Type type)
		{
			string folder = Path.Combine(Root, path);
			if(!Directory.Exists(folder))
			{
				return new Object[0];
			}
			return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f).Select(LoadFile).Where(type.IsInstanceOfType).ToArray();
		}

		public static void UnloadUnusedAssets()
		{
			Material[] materials = loaded.Values.OfType<Material>().ToArray();
			foreach(KeyValuePair<string, Object> asset in loaded.ToArray())
			{
				if(asset.Value is Texture && !materials.Any(m => m.Holds(asset.Value)))
				{
					loaded.Remove(asset.Key);
				}
			}
		}

		static Object LoadFile(string file)
		{
			Object asset;
			if(loaded.TryGetValue(file, out asset))
			{
				return asset;
			}
			switch(Path.GetExtension(file))
			{
				case ".prefab":
					asset = new PrefabAsset(File.ReadAllLines(file));
					break;
				case ".mat":
					asset = new Material(File.ReadAllText(file).Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
					break;
				case ".ogg":
					asset = new AudioClip();
					break;
				default:
					asset = new Texture();
					break;
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			loaded[file] = asset;
			return asset;
		}
	}
}
