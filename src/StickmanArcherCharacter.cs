/*
 * Only links a character to its archer controller and has no behaviour.
 */
using UnityEngine;

public class StickmanArcherCharacter : MonoBehaviour
{
    public StickmanArcherController archer;
}
