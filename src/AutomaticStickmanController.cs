/*
 * Only holds a reference to an archer character and has no behaviour.
 */
using UnityEngine;

public class AutomaticStickmanController : MonoBehaviour
{
    public StickmanArcherCharacter archer;
}
