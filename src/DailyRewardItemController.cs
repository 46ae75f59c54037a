/*
 * One day slot in the reward popup: a ticked slot shows the tick and hides the day label, and an
 * unticked slot does the reverse.
 */
using UnityEngine;

public class DailyRewardItemController : MonoBehaviour
{
    public Transform dayText;
    public Transform tick;

    // Use this for initialization
    void Start ()
    {
    	
    }

    public void setTick(bool val)
    {
        dayText.gameObject.SetActive(!val);
        tick.gameObject.SetActive(val);
    }
}
