using UnityEngine;

public class ItemPanelController : MonoBehaviour
{
    /// <summary>
    /// Shows or hides the panel's items.
    /// </summary>
    public void showPanel(bool show)
    {
        foreach (Transform t in transform)
            t.gameObject.SetActive(show);
    }
}
