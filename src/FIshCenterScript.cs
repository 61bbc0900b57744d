/*
 * Moves a fish upward and links its events to this object's engine and tap sound. Start makes sure
 * PlayerPrefs keys fish_1 and fish_2 exist, subscribes to the fish's click and border events and
 * sets engine speed to zero. StartSwim picks a speed and starts the rising coroutine. A tap sets
 * speed 0.09 and raises onFishTap. A border hit swaps in a random stored fish type and, once
 * swimming, resets speed to 0.06.
 */
using UnityEngine;
using System.Collections;

public class FIshCenterScript : MonoBehaviour {

	public Fish fish;
	public float minAngle;
	public float maxAngle;
	public float maxFishSpeed;
	public float minFishSpeed;
	private float currentSpeed;
	private AudioSource tapSound;
	private AirplaneScript myEngine;
	private bool isStarted;
	
	public event EmptyHandler onFishTap;
	
	private void Start () {
		if(!PlayerPrefs.HasKey("fish_1")){    			
			PlayerPrefs.SetInt("fish_1", 1);    		
		}
		if(!PlayerPrefs.HasKey("fish_2")){    			
			PlayerPrefs.SetInt("fish_2", 1);    		
		}
		fish.onBorderEnter += Fish_onBorderEnter;
		fish.onFishClick += Fish_onFishClick;
		tapSound = GetComponent<AudioSource>();
		myEngine = GetComponent<AirplaneScript>();
		myEngine.Speed = 0;
		tapSound.volume = PlayerPrefs.GetFloat("Sound");
	}
	
	void Fish_onFishClick ()		
	{		 
		myEngine.Speed = 0.09f;
		tapSound.Play();		
		onFishTap?.Invoke();
	}

	void Fish_onBorderEnter ()	{
		// Integer Random.Range excludes 11, so index runs 1 to 10; the loop retries until it hits
		// a type with a stored key, such as 1 or 2.
		int index = Random.Range(1, 11);
		while (!PlayerPrefs.HasKey("fish_"+index)){
			index = Random.Range(1, 11);
		}
		fish.SetFishType(index);
		// Border hits before StartSwim change the fish but leave the engine at zero.
		if(isStarted && myEngine != null){
			myEngine.Speed = 0.06f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartSwim(){
		currentSpeed = Random.Range(minFishSpeed, maxFishSpeed);
		StartCoroutine(SwimCoroutine());
		if(myEngine != null){
			myEngine.Speed = 0.06f;
		}
		isStarted = true;
	}
	
	private IEnumerator SwimCoroutine(){
		while(true){
			// Adds currentSpeed to local y once per physics step, forever.
			fish.transform.localPosition = new Vector3(fish.transform.localPosition.x, fish.transform.localPosition.y + currentSpeed, fish.transform.localPosition.z);
			yield return new WaitForFixedUpdate();
		}
	}
}
