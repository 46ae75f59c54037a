using UnityEngine;
using UnityEngine.UI;

public class HealthController : MonoBehaviour
{
    public float maximumHealth;
    public float currentHealth;

    /// <summary>
    /// Fills the health bar in its children, if any, with the share of health left.
    /// </summary>
    public void updateUI()
    {
        Image bar = GetComponentInChildren<Image>(true);
        if (bar != null)
            bar.fillAmount = currentHealth / maximumHealth;
    }

    public void setMaximumHealth(float value)
    {
        maximumHealth = value;
        currentHealth = value;
        updateUI();
    }
}
