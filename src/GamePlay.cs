/*
 * Runs a sand delivery level: truck health, and a chain of load and unload stops. Entering a
 * parking trigger snaps the truck and its trailer to marker children, freezes them, and shows a
 * fill or unload button. The button callbacks set static flags, and Update uses them to run tweens
 * and particles and to grow sandFillingBar. When the bar is full, IncrementDelay moves on to the
 * next stop. With no destinations, or once every goal is counted, FinishDelay flags the level as
 * finished on the MainCamera's GameSetup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{

	public float maxHealth;
	public float currentHealth;
	public Image healthBar;
	public Image sandFillingBar;
	public GameObject truckBackPart;
	public GameObject tractorFrontRef;
	public GameObject truckBackRef;
	/// <summary>
	/// The static flags are shared by all instances; Start resets them.
	/// </summary>
	public static bool isLoadingSand;
	public static bool isFillingSand;
	public static bool isUnLoadingSand;
	public static bool isHeapingSand;
	public float fillAmountRate=0.1f;
	public GameObject[] GamePlayBtns;
	public GameObject sandHeap;
	public GameObject sandParticles;
	public GameObject sandFillingBtn;
	public GameObject sandUnLoadBtn;
	private AudioSource audioSource;
	public AudioClip parkingSound;
	public AudioClip sandFillingSound;

	public GameObject [] TweenRotationObjects;
	public GameObject [] TweenScaleObjects;
	public GameObject [] destinations;
	public GameObject [] GroundSand;
	public GameObject [] TruckSand;
	public GameObject lastSand;
	public GameObject [] sandParticlesArray;
	/// <summary>
	/// destinationCount goes up on each parking trigger and picks the active destination. goalCount
	/// goes up after each full bar and picks which truck sand is shown.
	/// </summary>
	private  int destinationCount=0;
	private  int goalCount=0;
	public GameObject UnloadInsDialgoue;
	public GameObject loadInsDialgoue;
	private Vector3 trolleyRotation;
	private Vector3 lidRotation;
	// Use this for initialization
	void Start ()
	{
		isLoadingSand = false ;
		isFillingSand=false;
		isUnLoadingSand=false;
		isHeapingSand=false;
		currentHealth=maxHealth;
		sandFillingBar.fillAmount=0;
		destinationCount=0;
		if(audio)
		{
			audioSource = audio;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The bar shows the share of maxHealth left.
		healthBar.fillAmount=currentHealth/maxHealth;
		// At zero health the crash flag is set on the GameSetup found on MainCamera, and this
		// repeats every frame.
		if(currentHealth<=0)
		{
			GameObject.Find("MainCamera").GetComponent<GameSetup>().isCrashed=true;
		}	
		// When every destination has been completed, the level ends after 1 s.
		if(destinations.Length>0 && goalCount==destinations.Length)
		{
			StartCoroutine(FinishDelay(1f));
		}

		// Only the destination at index destinationCount is active; once the count passes the last
		// index, none is.
		for (int i=0; i<destinations.Length; i ++) {
			if(i==destinationCount)
			{
				destinations[i].SetActive(true);
			}
			else
			{
				destinations[i].SetActive(false);
			}
		}

		// The truck sand at goalCount becomes tween target 0, with its particles, and its ground
		// sand becomes tween target 1. TruckSand and GroundSand need at least destinations.Length
		// entries.
		for (int i=0; i<destinations.Length; i ++) {
			if(i==goalCount)
			{
				TruckSand[i].SetActive(true);
				TweenScaleObjects[0]=TruckSand[i];
				if(sandParticlesArray.Length!=0)
				sandParticles=sandParticlesArray[i];
				if(TweenScaleObjects.Length>1)
				TweenScaleObjects[1]=GroundSand[i];
			}
			else
			{
				TruckSand[i].SetActive(false);
			}
		}
		// Image fill is clamped to 1, so additions reach exactly 1. With a rate of 0.1 that takes
		// about 10 s of holding.
		if(sandFillingBar.fillAmount==1){
			Debug.Log("Fill Amount Completed");
			isFillingSand = false;
			isHeapingSand = false;
			sandFillingBtn.SetActive(false);
			sandUnLoadBtn.SetActive(false);
			if(destinations.Length>0)
			{
				// IncrementDelay resets the bar at once, so this branch runs only once per fill.
				StartCoroutine(IncrementDelay(1f));
			}
			else
			{
				StartCoroutine(FinishDelay(1f));
			}
		}
		// While loading, the heap is tween target 0. Holding the button runs the emitter, the
		// scale tween and the bar; releasing it stops the first two.
		if (isLoadingSand) {
			if(TweenScaleObjects.Length>0)
			sandHeap=TweenScaleObjects[0];
			if(isFillingSand) {
				sandParticles.GetComponent<ParticleEmitter>().emit=true;
				sandHeap.GetComponent<TweenScale>().enabled=true;
				sandFillingBar.fillAmount=sandFillingBar.fillAmount+fillAmountRate*Time.deltaTime;
			}
			else if(!isFillingSand) {
				sandParticles.GetComponent<ParticleEmitter>().emit=false;
				sandHeap.GetComponent<TweenScale>().enabled=false;
			}
		}
		// Unloading drives every rotation and scale tween together while the button is held.
		if (isUnLoadingSand) {
			if(isHeapingSand) {
			foreach(GameObject tweenR in TweenRotationObjects)
				tweenR.GetComponent<TweenRotation>().enabled=true;
			foreach(GameObject tweenS in TweenScaleObjects)	
				tweenS.GetComponent<TweenScale>().enabled=true;
				sandParticles.GetComponent<ParticleEmitter>().emit=true;
				sandFillingBar.fillAmount=sandFillingBar.fillAmount+fillAmountRate*Time.deltaTime;
			}
			else if(!isHeapingSand) {
				foreach(GameObject tweenR in TweenRotationObjects)
					tweenR.GetComponent<TweenRotation>().enabled=false;
				foreach(GameObject tweenS in TweenScaleObjects)	
					tweenS.GetComponent<TweenScale>().enabled=false;
				sandParticles.GetComponent<ParticleEmitter>().emit=false;
			}
		}
	}
	void OnCollisionEnter(Collision colInfo)
	{
		if(colInfo.gameObject.tag!="ground")
		{
			// Each non-ground hit costs 5, so a maxHealth of 100 lasts 20 hits.
			currentHealth=currentHealth-5;	
		}
	}
	void OnTriggerEnter(Collider colInfo)
	{ 
		if(colInfo.gameObject.tag=="sandLoadParking"
		   ||colInfo.gameObject.tag=="sandUnLoadParking")
		{ 
			
			// The trigger's child 1 must hold two children: a truck pose at index 0 and a trailer
			// pose at index 1.
			transform.position=colInfo.gameObject.transform.GetChild(1).transform.GetChild(0).transform.position; 
			transform.eulerAngles=colInfo.gameObject.transform.GetChild(1).transform.GetChild(0).transform.eulerAngles; 
			// Driving is disabled and the bodies are made kinematic, so the truck stays on the
			// spot while sand moves.
			gameObject.GetComponent<CarController>().enabled=false;
			gameObject.GetComponent<Rotation>().enabled=false; 
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			
			truckBackPart.transform.position=colInfo.gameObject.transform.GetChild(1).transform.GetChild(1).transform.position; 
			truckBackPart.transform.eulerAngles=colInfo.gameObject.transform.GetChild(1).transform.GetChild(1).transform.eulerAngles; 
			truckBackPart.GetComponent<CarController>().enabled=false;
			truckBackPart.GetComponent<Rigidbody>().isKinematic = true;
			destinationCount++; 
			Debug.Log("Destination COunt "+destinationCount);
			// The trigger is deactivated so it cannot fire again.
			colInfo.gameObject.SetActive(false);
			if(TweenRotationObjects.Length!=0)
			{
				// Trolley and lid angles are saved here so IncrementDelay can restore them; this
				// needs at least two entries.
				trolleyRotation=TweenRotationObjects[0].transform.eulerAngles;
				lidRotation=TweenRotationObjects[1].transform.eulerAngles;
			}
			foreach (GameObject button in GamePlayBtns) {
				button.SetActive (false);
			}
			if(colInfo.gameObject.tag=="sandLoadParking"){
				isLoadingSand = true;
				sandFillingBtn.SetActive (true);
			}else if(colInfo.gameObject.tag=="sandUnLoadParking"){
				isUnLoadingSand = true;
				sandUnLoadBtn.SetActive (true);
			}
			
		}
	}



	/// <summary>
	/// Button callback: true while pressed, false when released.
	/// </summary>
	public void SandLoadEvent(bool value) {

		isFillingSand=value;
			}

	public void SandUnLoadEvent(bool value) {
		
		isHeapingSand=value;
	}

	IEnumerator IncrementDelay(float delay)
	{
		// The bar is reset before the wait so Update does not start this again next frame. After
		// the wait, the flags and tweened parts are reset and the bodies move physically again.
		sandFillingBar.fillAmount=0;
		yield return new WaitForSeconds(delay);
		isLoadingSand = false;
		isFillingSand = false;
		isUnLoadingSand = false;
		isHeapingSand = false;
		UnloadInsDialgoue.SetActive (false);
		loadInsDialgoue.SetActive (false);
		if(TweenRotationObjects.Length>0)
		{
			TweenRotationObjects[0].transform.eulerAngles=trolleyRotation;
			TweenRotationObjects[1].transform.eulerAngles=lidRotation;
		}
		goalCount++;
		gameObject.GetComponent<Rigidbody>().isKinematic = false;
		truckBackPart.GetComponent<Rigidbody>().isKinematic = false;

		Debug.Log("Goal COunt "+goalCount);

	}
	IEnumerator FinishDelay(float delay)
	{
		Debug.Log("SHort Finish");
		sandFillingBar.fillAmount=0;

		isFillingSand = false;

		isHeapingSand = false;
		UnloadInsDialgoue.SetActive (false);
		loadInsDialgoue.SetActive (false);
		// Optional final sand is shown before the level is flagged finished.
		if (lastSand) {
			lastSand.SetActive (true);
		}
		yield return new WaitForSeconds(delay);
		GameObject.Find("MainCamera").GetComponent<GameSetup>().isLevelFinish=true;
	}
	/// <summary>
	/// Hides both instruction dialogues after the delay.
	/// </summary>
	IEnumerator InstructionDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		loadInsDialgoue.SetActive (false);
		UnloadInsDialgoue.SetActive (false);
	}
}
