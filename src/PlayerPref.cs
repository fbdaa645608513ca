/*
 * Wraps PlayerPrefs so each preference is a serializable object. The base class passes key and
 * defaultValue into whatever getter or setter delegate a subclass supplies. The float and string
 * wrappers hand over the PlayerPrefs methods directly, and only the bool wrapper needs an adapter.
 */
using System;
using UnityEngine;

/// <summary>
/// A preference stored under key, with defaultValue when none is stored. Each subclass reads and
/// writes Value through the PlayerPrefs calls of its type.
/// </summary>
[Serializable]
public abstract class PlayerPref<T> {

	public string key;
	public T defaultValue;

	public abstract T Value { get; set; }

	protected T Get(Func<string, T, T> getter) {

		return getter(key, defaultValue);
	}

	protected void Set(T value, Action<string, T> setter) {

		setter(key, value);
	}
}

[Serializable]
public class PlayerPrefFloat : PlayerPref<float> {

	public PlayerPrefFloat(string key, float defaultValue) {
		
		this.key = key;
		this.defaultValue = defaultValue;
		
	}
	
	public override float Value {

		get {

			return Get(PlayerPrefs.GetFloat);

		}
		
		set {

			Set(value, PlayerPrefs.SetFloat);
		}
	}
	
}

[Serializable]
public class PlayerPrefString : PlayerPref<string> {

	public PlayerPrefString(string key, string defaultValue) {
		
		this.key = key;
		this.defaultValue = defaultValue;
		
	}
	
	public override string Value {

		get {

			return Get(PlayerPrefs.GetString);

		}
		
		set {

			Set(value, PlayerPrefs.SetString);
		}
	}
	
}

[Serializable]
public class PlayerPrefBool : PlayerPref<bool> {

	public PlayerPrefBool(string key, bool defaultValue) {
		
		this.key = key;
		this.defaultValue = defaultValue;
		
	}
	
	public override bool Value {

		get {

			// PlayerPrefs has no bool type, so the default is passed in as 1 or 0 and any stored
			// nonzero int reads as true; a stored 2 also gives true.
			return Get((x, y) => PlayerPrefs.GetInt(x, y ? 1 : 0) != 0);

		}
		
		set {

			// true is saved as 1 and false as 0, matching the read above.
			Set(value, (x, y) => PlayerPrefs.SetInt(x, y ? 1 : 0));
		}
	}
	
}
