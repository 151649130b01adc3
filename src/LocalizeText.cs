using UnityEngine;

/// <summary>
/// Sets its UILabel's text from its key in the current language, and again when the language
/// changes.
/// </summary>
public class LocalizeText : MonoBehaviour
{
	public string key;

	void OnEnable()
	{
		localize();
	}

	public void localize()
	{
		GetComponent<UILabel>().text = GameLocalization.instance.Get(key);
	}
}
