/*
 * Holding the button for more than 2 seconds opens a web page; releasing it always clears the UI,
 * and shows "ParentalControl" if released sooner.
 */
using UnityEngine;

public class WebButtonUnderParental : MonoBehaviour
{
	private bool isPressing = false;
	private float timePastPressing = 0;
	private bool popupValid = false;
	public void OnPress (bool down)
	{
		if (down)
		{
			if(!isPressing)
			{
				isPressing = true;
				timePastPressing = 0;
				popupValid = false;
			}
		}
		else if (!down)
		{
			GUIManager.instance.clearUI();
			if(!popupValid)
			{
				GUIManager.instance.displayUIElement("ParentalControl");
			}
			popupValid = false;
			isPressing = false;
			timePastPressing = 0;
		}
	}

	void Update()
	{
		if(isPressing)
		{
			// Time is added after the check, so the page opens once per hold, on the first frame
			// after more than 2 s have been counted.
			if(timePastPressing>2 && !popupValid)
			{
				Application.OpenURL("http://www.cyterio.example/");
				popupValid = true;
			}
			timePastPressing+= Time.deltaTime;
		}
	}
}
