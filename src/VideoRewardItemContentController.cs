/*
 * Shows one item reward's count and icon in the video reward popup; VideoRewardController sets
 * both through setValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoRewardItemContentController : MonoBehaviour {

    public Text number;
    public Image icon;
    // Use this for initialization
    void Start () {
		
	}

    public void setValue(int value, Sprite sprite)
    {
        this.number.text = "" + value;
        this.icon.sprite = sprite;
    }
}
