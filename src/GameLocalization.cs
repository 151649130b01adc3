using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent holder of the texts of the current language, read from one "key = value" file per
/// language; a key the language lacks is returned as it is.
/// </summary>
public class GameLocalization : MonoBehaviour
{
	private static GameLocalization mInst;
	public static GameLocalization instance
	{
		get{return mInst;}
	}

	public string startingLanguage;
	public TextAsset[] languages;

	private string mLanguage;
	private Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	void Awake()
	{
		if(mInst == null)
		{
			mInst = this;
		}
		else
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(this);
	}

	void Start()
	{
		GameManager.instance.checkLanguage();
		currentLanguage = startingLanguage;
	}

	/// <summary>
	/// Setting it loads that language, saves the choice and relocalizes every LocalizeText.
	/// </summary>
	public string currentLanguage
	{
		get{return mLanguage;}
		set
		{
			mDictionary.Clear();
			foreach(TextAsset language in languages)
			{
				if(language.name == value)
				{
					load(language.text);
				}
			}
			mLanguage = value;
			GameManager.instance.saveLanguage(value);

			foreach(LocalizeText localizeText in FindObjectsOfType(typeof(LocalizeText)))
			{
				if(localizeText.enabled)
					localizeText.localize();
			}
		}
	}

	/// <summary>
	/// Only the spaces before the value are dropped, so a text that goes on with another keeps its
	/// last space.
	/// </summary>
	private void load(string text)
	{
		foreach(string line in text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if(separator > 0)
				mDictionary[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimStart(' ').TrimEnd('\r');
		}
	}

	public string Get(string key)
	{
		string value;
		if(mDictionary.TryGetValue(key, out value))
			return value;
		return key;
	}
}
