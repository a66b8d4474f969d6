using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public static class DCUtility {

	private static GameObject audioPopPrefab;
	private static Dictionary<string, float> lastPopTime = new Dictionary<string, float>();

	//--------------------sound---------------------

	/// <summary>
	/// Plays AudioProvider's sound at obj's position on a temporary AudioSource.
	/// </summary>
	public static void soundPop(GameObject obj, string name){
		PlayOnNewSource(obj == null ? Vector3.zero : obj.transform.position, name, false);
	}

	/// <summary>
	/// Plays AudioProvider's sound at the origin on a temporary AudioSource. With skipRepeat a
	/// sound already started within the last 0.05 s is not started again.
	/// </summary>
	public static void soundPopAtOrigin(string name, bool skipRepeat = true){
		PlayOnNewSource(Vector3.zero, name, skipRepeat);
	}

	/// <summary>
	/// Like soundPopAtOrigin, on an AudioSource from the "audio" pool that goes back when the clip
	/// ends.
	/// </summary>
	public static void soundPopAtOriginPoolSpawn(string name, bool skipRepeat){
		if(!CanPop(name, skipRepeat)){
			return;
		}
		if(audioPopPrefab == null){
			audioPopPrefab = new GameObject("audioPop");
			audioPopPrefab.AddComponent<AudioSource>();
			audioPopPrefab.SetActive(false);
		}
		Transform trans = PoolManagerUtility.Spawn("audio", audioPopPrefab, Vector3.zero, Quaternion.identity);
		float length = Play(trans.GetComponent<AudioSource>(), name);
		DCAnimation.AddWaitAnim(trans.gameObject, length, () => PoolManagerUtility.Despawn("audio", trans, false), true);
	}

	static void PlayOnNewSource(Vector3 pos, string name, bool skipRepeat){
		if(!CanPop(name, skipRepeat)){
			return;
		}
		GameObject obj = new GameObject("soundPop_" + name);
		obj.transform.position = pos;
		float length = Play(obj.AddComponent<AudioSource>(), name);
		UnityEngine.Object.Destroy(obj, length);
	}

	static bool CanPop(string name, bool skipRepeat){
		if(AudioProvider.Instance == null || string.IsNullOrEmpty(name) || AudioProvider.Instance.GetAudioData(name) == null){
			return false;
		}
		float last;
		float now = Time.realtimeSinceStartup;
		if(skipRepeat && lastPopTime.TryGetValue(name, out last) && now >= last && now - last < 0.05f){
			return false;
		}
		lastPopTime[name] = now;
		return true;
	}

	/// <summary>
	/// Starts the sound at its own volume times the effect volume; gives how long it plays.
	/// </summary>
	static float Play(AudioSource source, string name){
		AudioProvider.Instance.PlayAudioSource(source, name);
		if(SettingData.Instance != null){
			source.volume *= SettingData.Instance.effectVolume;
		}
		float length = source.clip == null ? 0f : source.clip.length / System.Math.Max(Mathf.Abs(source.pitch), 0.01f);
		return System.Math.Max(length, 0.1f);
	}

	//--------------------value---------------------

	/// <summary>
	/// Where value lies from a (0) to b (1). Unclamped by default: clampTop caps it at 1;
	/// clampBottom, which no caller sets, is not applied. a == b gives 0.
	/// </summary>
	public static float InverseLerpDouble(double a, double b, double value, bool clampTop = false, bool clampBottom = false){
		if(a == b){
			return 0f;
		}
		double t = (value - a) / (b - a);
		if(clampTop && t > 1){
			t = 1;
		}
		return (float)t;
	}

	/// <summary>
	/// "mm:ss"; a negative span shows "00:00". 5 minutes is "05:00".
	/// </summary>
	public static string GetTimeString(TimeSpan span){
		if(span < TimeSpan.Zero){
			span = TimeSpan.Zero;
		}
		return string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
	}

	/// <summary>
	/// Short form of a number from 1000 on: 1234567 is "1.2M" with withDecimal, "1M" without.
	/// Units K, M, B, T.
	/// </summary>
	public static string intToSimple(long value, bool withDecimal){
		string[] units = { "K", "M", "B", "T" };
		int unit = -1;
		double scaled = value;
		while(scaled >= 1000 && unit < units.Length - 1){
			scaled /= 1000;
			unit++;
		}
		scaled = withDecimal ? Math.Floor(scaled * 10) / 10 : Math.Floor(scaled);
		return scaled.ToString(withDecimal ? "0.#" : "0", CultureInfo.InvariantCulture) + units[unit];
	}

	/// <summary>
	/// A random point inside the box (at its centre height), at least 8 units from the items
	/// already listed when such a point is found in 30 tries; otherwise the freest point tried.
	/// </summary>
	public static Vector3 getRandomPosFromCollider(BoxCollider box, List<GameObject> items){
		Transform trans = box.transform;
		Vector3 scale = trans.lossyScale;
		Vector3 best = trans.position;
		float bestGap = -1f;
		for(int i = 0; i < 30; i++){
			Vector3 local = box.center + new Vector3(
				UnityEngine.Random.Range(-0.5f, 0.5f) * box.size.x, 0f,
				UnityEngine.Random.Range(-0.5f, 0.5f) * box.size.z);
			Vector3 pos = trans.position + new Vector3(local.x * scale.x, local.y * scale.y, local.z * scale.z);
			float gap = float.MaxValue;
			if(items != null){
				for(int j = 0; j < items.Count; j++){
					if(items[j] != null){
						gap = System.Math.Min(gap, Vector3.Distance(pos, items[j].transform.position));
					}
				}
			}
			if(gap > bestGap){
				best = pos;
				bestGap = gap;
			}
			if(gap >= 8f){
				break;
			}
		}
		return best;
	}

	//--------------------copy---------------------

	/// <summary>
	/// A copy of the table sharing no nested tables or lists with it; other values are kept.
	/// </summary>
	public static T DeepCopy<T>(T source){
		return (T)Copy(source);
	}

	static object Copy(object source){
		if(source is IDictionary){
			IDictionary dictCopy = (IDictionary)Activator.CreateInstance(source.GetType());
			foreach(DictionaryEntry entry in (IDictionary)source){
				dictCopy[entry.Key] = Copy(entry.Value);
			}
			return dictCopy;
		}
		if(source is IList && !(source is Array)){
			IList listCopy = (IList)Activator.CreateInstance(source.GetType());
			foreach(object item in (IList)source){
				listCopy.Add(Copy(item));
			}
			return listCopy;
		}
		return source;
	}
}
