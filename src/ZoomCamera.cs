/*
 * Toggles zoom on right click when no touches are present, then each frame eases the camera's
 * field of view toward zoom or normal and swaps the gun for the zoom panel.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour
{
    public int zoom;
    public int normal;
    public float smooth;
    public bool IsZoomed;
    public GameObject gun;
    public GameObject zoompannel;

    public ZoomCamera()
    {
        zoom = 25;
        normal = 60;
        smooth = 5;
    }

    public virtual void Start()
    {
    }

    public virtual void Zoom()
    {
        IsZoomed = !IsZoomed;
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(1) && Input.touchCount == 0)
        {
            IsZoomed = !IsZoomed;
        }
        if (IsZoomed)
        {
            // Eases by deltaTime*smooth of the remaining gap: at 60 fps with smooth 5, the first
            // step from 60 toward 25 gives about 57.
            this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, zoom,
                                                 Time.deltaTime * smooth);
            gun.SetActive(false);
            zoompannel.SetActive(true);
        }
        else
        {
            this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, normal,
                                                 Time.deltaTime * smooth);
            zoompannel.SetActive(false);
            gun.SetActive(true);
        }
    }
}
