/*
 * Marker component whose object UpdateStickmanArmor clones onto the matching parent of another
 * character.
 */
using UnityEngine;

public class ArmorUpdateRegister : MonoBehaviour
{
    private void Start()
    {
    }
}
