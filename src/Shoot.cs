/*
 * Runs a duck-shooting level. A fire input, either the F key or the public button method, is
 * rate-limited by a timer that FixedUpdate advances. Each shot casts a ray forward from this
 * object and spawns hit effects. For colliders tagged Duck1 to Duck10 it also applies damage,
 * schedules that duck's stop and adds to the hit count. Update redraws the count text and, once
 * the count equals checkCount, starts a coroutine that calls the ads manager, waits, unlocks the
 * next level in PlayerPrefs, shows the completion panel and pauses time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Shoot : MonoBehaviour {
	
	public GameObject bullet;
	public GameObject bulletHole;
	public GameObject explosion;
	public GameObject muzleflash;
	public GameObject materials;
	public GameObject levelComplete;
	
	/// <summary>
	/// Seconds of fixed-step time since the last shot; a shot needs it above timeDelay and then
	/// resets it to zero.
	/// </summary>
	public float counter = 0.0f;
	public AudioClip reload;
	public AudioClip fireSound;
	/// <summary>
	/// Static, so it is shared by every instance; set true on any fire attempt, even a blocked one,
	/// and false in Start.
	/// </summary>
	public static bool isWalk =false;
	/// <summary>
	/// A float compared with the int checkCount, which stays exact because it only grows by whole
	/// ones; every shot on a DuckN tag adds one, even on a duck already hit.
	/// </summary>
	public float count = 0;
	/// <summary>
	/// Only shown as the denominator of countText; the level ends on checkCount.
	/// </summary>
	public float enemyToKill =0;
	public Text countText;
	public float TheDamage = 100.0f; 
	public float timeDelay = 2.0f;
	/// <summary>
	/// With the default 2, the second duck hit makes count 2 and Update starts the completion.
	/// </summary>
	public int checkCount = 2;
	public GameObject pausebtn;
	public GameObject scoreimage;
	public GameObject duck1;
	public GameObject duck2;
	public GameObject duck3;
	public GameObject duck4;
	public GameObject duck5;
	public GameObject duck6;
	public GameObject duck7;
	public GameObject duck8;
	public GameObject duck9;
	public GameObject duck10;



/// <summary>
/// True lets LevelCompleteDelay run its body; Update clears it right after starting the coroutine.
/// </summary>
public static	bool adfalse =true;

	/// <summary>
	/// Statics keep their values across scene loads, so they are reset here, and time scale goes
	/// back to 1 in case a completion left it at 0.
	/// </summary>
	void Start(){
		
		adfalse = true;
		Time.timeScale =1;
		isWalk =false;
		GameObject.Find("Gun").GetComponent<Animation>().Play("Idle");
		StartCoroutine(DisableMouseLook());
	}
	
	
	void Update(){
		// Key presses last one frame, and a frame may run no fixed step, so the key is read here.
		if (Input.GetKeyDown (KeyCode.F)) {
			// Shootbtn checks the same timer again, since the button can call it directly.
			if (counter > timeDelay)
			{
				isWalk=true;
				Shootbtn();
			}
		}
		countText.text = count.ToString() + "/" + enemyToKill;

		// While the count stays equal this starts the coroutine every frame; the first start shows
		// ads and yields before the next line clears the flag, and later starts find it false and
		// skip their body.
		if(count==checkCount)
		{
			StartCoroutine(LevelCompleteDelay());
			adfalse = false;
		}


	}

	/// <summary>
	/// Finds the object named Player half a second after start and turns its MouseLook off.
	/// </summary>
	IEnumerator DisableMouseLook(){
		yield return new WaitForSeconds (0.5f);
		GameObject.Find("Player").GetComponent<MouseLook>().enabled = false;
		
	}
	
	
	
	void FixedUpdate () {
		
		// Inside FixedUpdate, deltaTime is the fixed step, so with a 0.02 s step the 2 s delay is
		// passed after just over 100 steps; at time scale 0 no steps run and the timer stops.
		counter = counter + Time.deltaTime;

	}


	public void Shootbtn()
	{
		
		isWalk=true;
		if (counter > timeDelay ) {
			
			// Resetting before the raycast makes a miss cost the same wait as a hit.
			counter =0.0f;
			
			GetComponent<AudioSource>().PlayOneShot(fireSound,0.8f);
			StartCoroutine(MuzzleFlash());
			// The flash shows for 0.2 s, and the reload sound and Bolt animation follow at 0.5 s.
			StartCoroutine(ReloadDelay());
			
			RaycastHit hit;
			Ray ray = new Ray (transform.position, transform.forward);
			
			if (Physics.Raycast (ray, out hit, 1000)) {
				
				// Both effects face out of the surface by rotating world up onto the hit normal.
				Instantiate (bulletHole, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
				Instantiate (materials, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
				
				Debug.Log ("We hit " + hit.collider.name);
			}
			// On a miss, hit keeps its default with a null collider, so the shot ends before the
			// tag checks.
			if (hit.collider == null) {
				return;
			}
			// The ten blocks differ only in tag and method name: explosion, ApplyDamage sent
			// without requiring a receiver, the matching DucksN after one second, and one added to
			// count.
			if (hit.collider.tag == "Duck1") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				// Invoke finds the method by this string, so renaming a DucksN method breaks the
				// call without a compile error.
				Invoke("Ducks1", 1.0f);
				count++;
			} 
			if (hit.collider.tag == "Duck2") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks2", 1.0f);
				count++;
			} 
			if (hit.collider.tag == "Duck3") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks3", 1.0f);
				count++;
			} 
			if (hit.collider.tag == "Duck4") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks4", 1.0f);
				count++;
			} 
			if (hit.collider.tag == "Duck5") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks5", 1.0f);
			    count++;
			} 
			if (hit.collider.tag == "Duck6") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks6", 1.0f);
				count++;
			} 
			if (hit.collider.tag == "Duck7") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks7", 1.0f);
				count++;
			} 
			if (hit.collider.tag == "Duck8") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks8", 1.0f);
				count++;
			} 
			if (hit.collider.tag == "Duck9") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks9", 1.0f);
				count++;
			} 
			if (hit.collider.tag == "Duck10") {
				Debug.Log("car hit shoo");
				Instantiate(explosion,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				hit.transform.SendMessage("ApplyDamage",TheDamage,SendMessageOptions.DontRequireReceiver);
				Invoke("Ducks10", 1.0f);
				count++;
			} 
		}
	}

	/// <summary>
	/// Runs one second of scaled time after the hit and calls Stop on that duck's hoMove component.
	/// </summary>
	void Ducks1(){
		duck1.GetComponent<hoMove>().Stop();
		print("duck 1 is  Stop"); 
	}
	void Ducks2(){
		duck2.GetComponent<hoMove>().Stop();
		print("duck 2 is  Stop"); 
	}
	void Ducks3(){
		duck3.GetComponent<hoMove>().Stop();
		print("duck 3 is  Stop"); 
	}
	void Ducks4(){
		duck4.GetComponent<hoMove>().Stop();
		print("duck 4 is  Stop"); 
	}
	void Ducks5(){
		duck5.GetComponent<hoMove>().Stop();
		print("duck 5 is  Stop"); 
	}
	void Ducks6(){
		duck6.GetComponent<hoMove>().Stop();
		print("duck 6 is  Stop"); 
	}
	void Ducks7(){
		duck7.GetComponent<hoMove>().Stop();
		print("duck 7 is  Stop"); 
	}
	void Ducks8(){
		duck8.GetComponent<hoMove>().Stop();
		print("duck 8 is  Stop"); 
	}
	void Ducks9(){
		duck9.GetComponent<hoMove>().Stop();
		print("duck 9 is  Stop"); 
	}
	void Ducks10(){
		duck10.GetComponent<hoMove>().Stop();
		print("duck 10 is  Stop"); 
	}

	IEnumerator ReloadDelay(){
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(reload,0.8f);
		muzleflash.SetActive(false);
		GameObject.Find("Gun").GetComponent<Animation>().Play("Bolt");	
		
	}
	
	IEnumerator MuzzleFlash (){
		
		muzleflash.SetActive(true);
		yield return new WaitForSeconds (0.2f);
		muzleflash.SetActive(false);
		
	}
	/// <summary>
	/// The 1.5 s wait is longer than the one-second Stop delay, so the final duck still stops; the
	/// shot had reset counter, and pausing halts fixed steps, so counter stays under timeDelay and
	/// no further shot fires.
	/// </summary>
	IEnumerator LevelCompleteDelay(){
		if (adfalse) {
			AdsManager.Instance.ShowInterstitial();
			AdsManager.Instance.ShowBannnerAtBottom();
			yield return new WaitForSeconds (1.5f);
			
			// Writes 1 under the next level's key, e.g. Level3 sets Level4; other names unlock
			// nothing.
			if(Application.loadedLevelName == "Level1")
			{
				PlayerPrefs.SetInt("Level2",1);
			}
			if(Application.loadedLevelName == "Level2")
			{
				PlayerPrefs.SetInt("Level3",1);
			}
			if(Application.loadedLevelName == "Level3")
			{
				PlayerPrefs.SetInt("Level4",1);
			}
			if(Application.loadedLevelName == "Level4")
			{
				PlayerPrefs.SetInt("Level5",1);
			}
			if(Application.loadedLevelName == "Level5")
			{
				PlayerPrefs.SetInt("Level6",1);
			}
			if(Application.loadedLevelName == "Level6")
			{
				PlayerPrefs.SetInt("Level7",1);
			}
			if(Application.loadedLevelName == "Level7")
			{
				PlayerPrefs.SetInt("Level8",1);
			}
			if(Application.loadedLevelName == "Level8")
			{
				PlayerPrefs.SetInt("Level9",1);
			}
			if(Application.loadedLevelName == "Level9")
			{
				PlayerPrefs.SetInt("Level10",1);
			}
			
			
			
			levelComplete.SetActive(true);
			pausebtn.SetActive(false);
			scoreimage.SetActive(false);
			
			Time.timeScale =0;
			adfalse = true;
		}
		// Also runs after the block, so the flag ends false either way.
		adfalse = false;
	}

}
