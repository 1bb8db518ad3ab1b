/*
 * On Fire1, casts a 100-unit ray forward; on a hit it plays the gun sound, shows the muzzle flash,
 * places a surface-aligned decal and starts Reload, which hides the flash a second later.
 */
using System.Collections;
using UnityEngine;

public class BulletHole : MonoBehaviour
{
    public int amount;
    public AudioClip gunSnd;
    public GameObject Muzzleflash;
    public GameObject[] bulletTex;

    public virtual void Start()
    {
        amount = 0;
    }

    public virtual void Update()
    {
        Vector3 fwd = this.transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        Debug.DrawRay(this.transform.position, fwd * 100, Color.green);
        if (Input.GetButtonDown("Fire1") && Physics.Raycast(this.transform.position,
                fwd,
                out hit,
                100))
        {
            this.audio.PlayOneShot(gunSnd);
            Muzzleflash.SetActive(true);
            // Integer Random.Range excludes 3, so only entries 0–2 are chosen, and bulletTex needs
            // at least three.
            Instantiate(bulletTex[Random.Range(0, 3)], hit.point,
                        Quaternion.FromToRotation(Vector3.up, hit.normal));
            StartCoroutine(Reload());
        }
    }

    public virtual IEnumerator Reload()
    {
        this.animation.Play("Bolt", PlayMode.StopAll);
        yield return new WaitForSeconds(1);
        Muzzleflash.SetActive(false);
        Debug.Log("Reload Time");
    }
}
