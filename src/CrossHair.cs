/*
 * Draws the aim texture each GUI pass at a point derived from screen size.
 */
using UnityEngine;

public class CrossHair : MonoBehaviour
{
    public Texture2D aim;

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(Screen.width / 2.1F, Screen.height / 2.26F, 200, 200), aim);
    }
}
