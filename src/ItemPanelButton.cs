/*
 * Slides an item panel open or closed and keeps the open state in PlayerPrefs under the PREF key.
 * An unset key counts as open. Start places the panel straight at its open or closed x position,
 * and switchPanel then flips it through the Animator's show flag.
 */
using UnityEngine;

public class ItemPanelButton : MonoBehaviour {

	public ItemPanelController panel;
	private Animator animator;
	private string PREF = "panel";

	void Start () {
		animator = panel.GetComponent<Animator> ();
		if (isShow ()) {
			initShowPanel ();
		} else {
			initHidePanel ();
		}
	}

	public void switchPanel () {
		if (isShow ()) {
			hidePanel ();
		} else {
			showPanel ();
		}
	}

	public void showPanel () {
		panel.showPanel (true);
		animator.SetBool ("show", true);
		setShow (true);
	}

	public void hidePanel () {
		animator.SetBool ("show", false);
		setShow (false);
	}

	public void initShowPanel () {
		panel.transform.position = new Vector3 (-346.2f, panel.transform.position.y, panel.transform.position.z);
		animator.SetBool ("show", true);
		panel.showPanel (true);
		setShow (true);
	}

	public void initHidePanel () {
		panel.transform.position = new Vector3 (126.4f, panel.transform.position.y, panel.transform.position.z);
		animator.SetBool ("show", false);
		// Unlike initShowPanel, this does not write the preference, so a stored open state stays
		// as it was.
		panel.showPanel (false);
	}

	bool isShow () {
		return PlayerPrefs.GetInt (PREF, 1) == 1;
	}

	void setShow (bool show) {
		PlayerPrefs.SetInt (PREF, show ? 1 : 0);
		PlayerPrefs.Save ();
	}

}
