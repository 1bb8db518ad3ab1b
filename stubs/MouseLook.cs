// Stand-in for MouseLook, the player's mouse-look script (outside code): a behaviour with nothing more.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
}
