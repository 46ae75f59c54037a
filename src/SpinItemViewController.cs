/*
 * Shows the player's stored count of one item kind, chosen by a case-insensitive type string.
 * SpinController calls UpdateView on every instance after a reward is applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinItemViewController : MonoBehaviour
{

    public string type;
    public Text text;

    // Use this for initialization
    void Start()
    {
        UpdateView();
    }

    public void UpdateView()
    {
        int value = 0;
        if (type.Equals("health", System.StringComparison.OrdinalIgnoreCase))
        {
            value = GamePref.getHealth();
        }
        else if (type.Equals("superdamage", System.StringComparison.OrdinalIgnoreCase))
        {
            value = GamePref.getSA();
        }
        else if (type.Equals("shield", System.StringComparison.OrdinalIgnoreCase))
        {
            value = GamePref.getShield();
        }
        else if (type.Equals("freeze", System.StringComparison.OrdinalIgnoreCase))
        {
            value = GamePref.getFreeze();
        }
        // A type matching none of the four names shows 0.
        text.text = "" + value;
    }
}
