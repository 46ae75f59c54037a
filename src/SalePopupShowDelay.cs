/*
 * Waits the set delay in seconds after start, shows the timed sale popup once, then removes only
 * this component, leaving its GameObject in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SalePopupShowDelay : MonoBehaviour {

    public float delay;

	void Start ()
    {
        StartCoroutine(showSalePopup(delay));
	}

    IEnumerator showSalePopup(float delay)
    {
        yield return new WaitForSeconds(delay);
        SalePopupController.showTimelyPopup(5, true);

        Destroy(this);
    }
}
