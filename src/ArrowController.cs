using UnityEngine;

public class ArrowController : MonoBehaviour
{
}
