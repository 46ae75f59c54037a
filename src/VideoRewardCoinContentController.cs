/*
 * Shows a coin reward amount as text in the video reward popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoRewardCoinContentController : MonoBehaviour {

    public Text coin;
    // Use this for initialization
    void Start ()
    {
		
	}

    public void setValue(int value)
    {
        coin.text = "" + value;
    }
}
