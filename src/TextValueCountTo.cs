using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animates a numeric Text from its current value to a target over a set time, using unscaled time
/// so it still runs when the game is paused.
/// </summary>
public class TextValueCountTo : MonoBehaviour {

	private Text textUI;
	private float valueTime = 0.025f;
	private float currentValueTime;
	private float currentValueFloat;
	private int currentValue;
	private float currentTime;
	private float currentTimeTarget;

	void Start () {
		textUI = GetComponent<Text> ();
	}

	void Update () {
		if (currentTime < currentTimeTarget) {
			currentTime += Time.unscaledDeltaTime;
			if (currentTime >= currentTimeTarget) {
				currentValueFloat = currentValue;
				textUI.text = currentValue.ToString ();
			} else {
				float remainValue = currentValue - currentValueFloat;
				float remainTime = currentTimeTarget - currentTime + Time.unscaledDeltaTime;
				// Moves the remaining difference proportionally to the elapsed share of the time
				// remaining before this frame, so it reaches the target on time. For example, 100
				// left with 0.1 s remaining and a 0.02 s frame adds 20.
				currentValueFloat += remainValue * (Time.unscaledDeltaTime / remainTime);
				currentValueTime += Time.unscaledDeltaTime;
				// The label is redrawn at most every 0.025 s rather than every frame.
				if (currentValueTime > valueTime) {
					currentValueTime -= valueTime;
					textUI.text = ((int) currentValueFloat).ToString ();
				}
			}
		}
	}

	public void newValueTo (int newValue, float targetTime = 0.65f, float delayTime = 0f) {
		StartCoroutine (_newValueTo (newValue, targetTime, delayTime));
	}

	public IEnumerator _newValueTo (int newValue, float targetTime = 0.65f, float delayTime = 0f) {
		yield return new WaitForSecondsRealtime (delayTime);
		currentTimeTarget = targetTime;
		currentTime = 0;
		currentValue = newValue;
		currentValueTime = 0;
		// A count with no time left shows the new value at once, since Update only counts while time is left.
		if (targetTime <= 0)
			textUI.text = newValue.ToString ();
		// The animation starts from the displayed value, so the text must already be an integer
		// string.
		currentValueFloat = int.Parse (textUI.text);
	}

}
