// Stand-in for Unity's Resources (UnityEngine): there are no asset files, so Load answers a named stand-in asset
// (Sprite, Texture2D, AudioClip, Font, ...) per path, the same one each time; prefabs (GameObject) load as null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>Every live object of type T (GameObject or component), inactive ones included.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Component c in UnityHost.components)
				if (!c.destroyed && c is T) list.Add((T)(Object)c);
			foreach (GameObject go in UnityHost.objects)
				if (!go.destroyed && go is T) list.Add((T)(Object)go);
			return list.ToArray();
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (typeof(GameObject).IsAssignableFrom(systemTypeInstance) || typeof(Component).IsAssignableFrom(systemTypeInstance)
				|| systemTypeInstance.IsAbstract || systemTypeInstance.GetConstructor(Type.EmptyTypes) == null)
				return null;
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (cache.TryGetValue(key, out o)) return o;
			o = (Object)Activator.CreateInstance(systemTypeInstance);
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			cache[key] = o;
			return o;
		}
	}
}
