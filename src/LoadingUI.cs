using UnityEngine;
using System.Collections;

/// <summary>
/// The loading overlay: FadeIn covers the screen over fadeTime seconds and then sets
/// loadingFinish; FadeOut uncovers it.
/// </summary>
public class LoadingUI : MonoBehaviour
{
	public UITexture overlay;
	public float fadeTime = 0.5f;
	public bool loadingFinish;

	public void FadeIn()
	{
		loadingFinish = false;
		StopAllCoroutines();
		StartCoroutine(fade(1f));
	}

	public void FadeOut()
	{
		StopAllCoroutines();
		StartCoroutine(fade(0f));
	}

	IEnumerator fade(float alpha)
	{
		overlay.gameObject.SetActive(true);
		float start = overlay.color.a;
		float timeSpent = 0f;
		while(timeSpent < fadeTime)
		{
			timeSpent += Time.deltaTime;
			overlay.color = new Color(overlay.color.r, overlay.color.g, overlay.color.b, Mathf.Lerp(start, alpha, timeSpent / fadeTime));
			yield return 0;
		}
		// Once uncovered the overlay is hidden so it no longer stands over the scene.
		overlay.gameObject.SetActive(alpha > 0f);
		loadingFinish = alpha > 0f;
	}
}
