/*
 * Drives a four-WheelCollider vehicle from on-screen pad objects that are hit by raycasts from
 * hcamera. Each frame, Update reads the mouse or the touches and sets persistent gas, brake and
 * gear flags, then turns those flags into motor, brake and steer values on the colliders returned
 * by GetCollider. Wheels 0 and 1 steer and brake; wheels 2 and 3 are driven and get a coasting
 * brake unless the object is tagged "backpart". Start must run first: it places the pads against
 * the right screen edge and reads the steering and four-wheel-drive PlayerPrefs. Pause and
 * SetGameOverWithCrash stop Update from doing any work.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Drives a WheelCollider vehicle from on-screen pads: mouse raycasts in the OS X and Windows
/// editors, touch raycasts otherwise. Objects tagged "backpart" only touch wheels 0 and 1, so a
/// trailer needs just two colliders.
/// </summary>
public class CarController : MonoBehaviour
{
	/// <summary>
	/// Update does nothing unless this is true; Start sets it and isGameStarted can change it.
	/// </summary>
	public  bool  isGameStart;
	/// <summary>
	/// GetCollider reads the WheelCollider from these entries. Indices 0 to 3 are used, or only 0
	/// and 1 on a "backpart" object.
	/// </summary>
	public Transform[] wheels;  
	/// <summary>
	/// Only entries 0 and 1 are turned to show the steering angle.
	/// </summary>
	public Transform[] frdisks;  
	/// <summary>
	/// Each entry spins from the rpm of wheel 0.
	/// </summary>
	public Transform[] tyre; 
	GameObject car;
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break; 
	public float enginePower;
	public float power;
	public float brake;
	/// <summary>
	/// Update only reads this value and copies it to the steerAngle of wheels 0 and 1 every frame.
	/// </summary>
	public float steer; 
	float  yamount;
	public bool isForwardGear;
	public bool isjoystickup; int keypressed;
	public GameObject GasPad;
	public GameObject BreakPad;
	public GameObject GearPad;      public GameObject joystick;
	public GameObject timeTextMesh;
	public GameObject excavatorinsand;
	public GameObject sandindumper;
	public Sprite gearForward,gearReverse,joyForward,joyReverse;
	/// <summary>
	/// Recomputed at the end of each Update, so the gas speed limit checks the previous frame's
	/// speed.
	/// </summary>
	public float currentSpeed;
	public float maxSpeed;
	/// <summary>
	/// Used as brake torque on wheels 2 and 3 in every frame the gas is not held, which slows the
	/// car when coasting.
	/// </summary>
	public float deacclerationSpeed;
	public GameObject excavatorbody;
	public Camera hcamera;
	bool front,back;
	bool apply_gas;
	bool apply_brakes;
	bool isPaused;bool animat;
	private CarController carscript;
	private Vector3 v3StartRot = Vector3.zero;
	private Vector2 v2Axis = Vector2.zero ;
	private float fStartAngle = 0;
	bool flag=false;
	private Vector2 lastMousePosition;
	public float totalRotation = 0.0f;
	private bool reachedMaxRotation = false;
	private bool isMouseUp = true;             RuntimePlatform platform;
	RaycastHit hitt;                   public int i;
	RaycastHit hit;
	RaycastHit hit2; 
	Ray ray;
	bool isGameOver;
	WheelHit whit;
	public bool isFourWheelDrive;
	public AudioClip sound_carIdle, sound_raceUp,sound_raceDown;
	public AudioSource carIdle_audio;
	public AudioSource raceUp_audio; 
	public AudioClip crashsound;                  
	/// <summary>
	/// Level time at Start; Update sets isCollisionEnable back to true once more than 0.5 s has
	/// passed since it.
	/// </summary>
	float timeToCollide=0f;
	Texture2D handleTexture;
	RaycastHit hitinside;
	bool StartTheCar=false;
	public AudioClip Carignition;
	public GameObject StartTheCarText;
	public GameObject hornButton;
	public AudioClip hornSound;
	public float Brake;
	private bool iscollided=false;	
	private bool status;
	private bool isGameFinished;
	public bool isGameHasMoreTires;
	private AudioClip collisionSound;
	private AudioSource audioSource;
	private bool isCollisionEnable=true;
	public float forceStrength;
	private string gearstring="Forward";
	private bool EngineStart=true;
	bool touchDown=false;
	void Start()
	{  
		collisionSound=Resources.Load<AudioClip>("collides");
		isGameStart=true;
		yamount=0f;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		timeToCollide=Time.timeSinceLevelLoad;
		isCollisionEnable=true;
		iscollided=false;
		rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear=true;
		isjoystickup=true;
		apply_gas=false;
		apply_brakes=false;
		platform =Application.platform;
		carscript = (CarController)transform.GetComponent("CarController");
		flag=false;
		// Each pad goes to screen space, gets a new x measured from the right edge, and comes
		// back. The depth z is kept, so the pad stays in its plane. Gas and gear share one x;
		// brake sits further left.
		Vector3 padScreenPosition=hcamera.WorldToScreenPoint(GasPad.transform.position);
		padScreenPosition.x=Screen.width-Utils.getX(70f);
		Vector3 newPosition=hcamera.ScreenToWorldPoint(padScreenPosition);
		GasPad.transform.position=newPosition;

		padScreenPosition=hcamera.WorldToScreenPoint(BreakPad.transform.position);
		padScreenPosition.x=Screen.width-Utils.getX(180f);
		newPosition=hcamera.ScreenToWorldPoint(padScreenPosition);
		BreakPad.transform.position=newPosition;

		padScreenPosition=hcamera.WorldToScreenPoint(GearPad.transform.position);
		padScreenPosition.x=Screen.width-Utils.getX(70f);
		newPosition=hcamera.ScreenToWorldPoint(padScreenPosition);
		GearPad.transform.position=newPosition;

		// With the default steer value of 15, divider becomes 270 / 15 = 18.
		divider=270f/PlayerPrefs.GetInt("steer",15);
		// A missing key reads as 0, so four-wheel drive is off unless the stored value is exactly
		// 1.
		isFourWheelDrive=PlayerPrefs.GetInt("fourwheeldrive")==1?true:false;
		handleTexture=(Texture2D)Resources.Load("handle",typeof(Texture2D));  
		carIdle_audio.clip =sound_carIdle; 
		carIdle_audio.rolloffMode =AudioRolloffMode.Linear;
		// The idle clip starts after 2 s. The two flags set here are what enable the horn on the
		// mouse path and on the touch path.
		carIdle_audio.PlayDelayed(2f);
		EngineStart=false;StartTheCar=true;
		raceUp_audio.clip = sound_raceUp; 
		raceUp_audio.pitch=0;           
	}
	public bool soundPlay=true;
	public bool soundStopFlag = true;
	/// <summary>
	/// Only changes the two flags; no audio call is made here.
	/// </summary>
	public void SoundPlayOneTime()
	{
		soundPlay = false;
		soundStopFlag=true;
	}
	public void SoundStop()
	{
		carIdle_audio.Stop();
		soundStopFlag=false;
		soundPlay = true;
	}
	public void isGameStarted(bool temp)
	{
 		isGameStart=temp;
	}
	public float maxSteer=30f;
	public float divider=30f;
	public void Default(){  GearPad.GetComponent<SpriteRenderer>().sprite=gearForward;

	}

	string previousCollider=string.Empty;
	/// <summary>
	/// Works in fixed order: read input into flags, turn the flags into power and brake, write the
	/// colliders, update visuals, then compute the speed.
	/// </summary>
	void  Update  (){
	 
		if(!isPaused && !isGameOver && isGameStart)
		{
			
			// The mouse ray is replaced by the first touch when a touch exists; each input path
			// below builds its own rays again.
			ray = hcamera.ScreenPointToRay(Input.mousePosition);								
			if(Input.touchCount>0)
			ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);								
			// Reset every frame, so the braking centre of mass applies only in frames where the
			// brakes are held.
			rigidbody.centerOfMass = Center_of_Mass;
			GasPad.transform.localRotation=Quaternion.Euler(0,0,0);
			BreakPad.transform.localRotation=Quaternion.Euler(0,0,0);
			// Power and brake start at zero every frame. apply_gas and apply_brakes carry over
			// between frames until a release clears them.
			power=0;
			brake=0;int i = 0;
			Touch touch;
			int touchCount = Input.touchCount;
			if (touchCount == 0) {
				// On Android and iPhone, having no touches at all releases both pedals.
				if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer) {
					power = 0f;brake = 0f;
					apply_brakes = false; apply_gas = false;
				}
			}
			
			touchDown=false;
			if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor) {
				ray = hcamera.ScreenPointToRay (Input.mousePosition);
				// Releasing the button anywhere clears both pedals.
				if (Input.GetMouseButtonUp (0)) {
					power = 0f; brake = 0f;
					apply_brakes = false; apply_gas = false;
				}
				if (Physics.Raycast (ray, out hit)) {
				
					// Gas is checked while the button is held, so it stays on frame after frame.
					// Brake and gear below react only on the press frame.
					if (Input.GetMouseButton (0)) {
					
						// The horn sounds once Start has started the car (EngineStart false on
						// the mouse path, StartTheCar true on the touch path).
						if(hit.collider.gameObject==hornButton&&!EngineStart)
						{
							audio.PlayOneShot(hornSound);
						}	
					
						if (hit.collider.gameObject == GasPad) {
						
							apply_gas = true;
							apply_brakes = false;
							touchDown=true;
					
						}
					
					}
					if(Input.GetMouseButtonDown (0))
					{		if (hit.collider.gameObject == BreakPad) {
							Debug.Log(hit.collider.gameObject.name); 
							apply_brakes = true;
							apply_gas = false;					
					
						}
						if (hit.collider.gameObject == GearPad) {
							
							Debug.Log(hit.collider.gameObject.name); 
							// The sprite is chosen from the gear before the flip, so it shows the
							// new gear.
							if(isForwardGear)
							{ 
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearReverse;

							}
							else
							{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearForward;
								
							}
							isForwardGear=!isForwardGear;
						}
					}
					// A release over either pad clears the pedals.
					if (Input.GetMouseButtonUp (0))
					if (Physics.Raycast (ray, out hit)) { 
						
						if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad) {
						
							power = 0f;
							brake = 0f;
							apply_brakes = false;
							apply_gas = false;
						}
					}
				}
			
				// While gas is held, pitch rises 0.01 per frame up to about 1.41. Otherwise it
				// falls 0.02 per frame while it is above 1, and it is clamped at 0 from below.
				if (touchDown) {
					
					if (carIdle_audio.pitch <= 1.4f) {
						carIdle_audio.pitch = carIdle_audio.pitch + 0.01f;
					}
				} else if (!touchDown) {
					if (carIdle_audio.pitch > 1) {
						carIdle_audio.pitch = carIdle_audio.pitch - 0.02f;
					} else if (carIdle_audio.pitch < 0) {
						carIdle_audio.pitch = 0;
					}
				}
			} else {
			
				bool touchdown=false;
				// Touch path: every finger is tested, so gas, brake, gear and joystick can be
				// pressed in the same frame.
				for (; i < touchCount && !isGameOver; i++) {
				
					touch = Input.GetTouch (i);
					ray = hcamera.ScreenPointToRay (touch.position);
					if (Physics.Raycast (ray, out hit)) {
					
						// Pads react only on the Began phase, so a finger that slides onto a pad
						// does nothing.
						if (touch.phase == TouchPhase.Began) {
					
							if(hit.collider.gameObject==hornButton&&StartTheCar)
							{
								audio.PlayOneShot(hornSound);
							}	
							if (hit.collider.gameObject == GasPad) {
							
								apply_gas = true;
								apply_brakes = false;
								touchDown=true;
							} 
							if (hit.collider.gameObject == BreakPad) {
							
								apply_brakes = true;
								apply_gas = false;						
							} 
							if (hit.collider.gameObject == joystick) {
								if(isjoystickup){
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyReverse;
								}else{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyForward;				
								}
								isjoystickup=!isjoystickup;
							}
							if (hit.collider.gameObject == GearPad) {
							
								if(isForwardGear)
								{ 
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearReverse;
									
								}
								else
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearForward;
									
								}
								isForwardGear=!isForwardGear;
							}
						}
						// Lifting a finger that is over either pad releases both pedals.
						if (touch.phase == TouchPhase.Ended) {
							if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad) {
							
								power = 0f;
								brake = 0f;
								apply_brakes = false;
								apply_gas = false;
							}
						}
					
					}
				}
			
				// Second pass: touchDown becomes true if any finger is over GasPad now, in any
				// phase.
				touchDown=false;
				i = 0;
				for (; i < touchCount && !isGameOver; i++) {
					touch = Input.GetTouch (i);
					ray = hcamera.ScreenPointToRay (touch.position);
					if (Physics.Raycast (ray, out hit)) {
					
					
						if (hit.collider.gameObject == GasPad) {
							touchDown=true;break;
						}
					} 
				}
			
				// While gas is held and pitch is at most 1.4, gas is set again. When gas is
				// released and pitch is at least 1, gas is cleared as the pitch drops.
				if (carIdle_audio.isPlaying && touchDown) {
					
					if (carIdle_audio.pitch <= 1.4f) {
						carIdle_audio.pitch = carIdle_audio.pitch + 0.01f;
						apply_gas = true;
						apply_brakes = false;
					}
				} else if (carIdle_audio.isPlaying && !touchDown  && carIdle_audio.pitch >= 1) {
					carIdle_audio.pitch = carIdle_audio.pitch - 0.02f;
					power = 0f;
					brake = 0f;
					apply_gas = false;
				}
			}
			if(apply_gas)
			{
				GasPad.transform.localRotation=Quaternion.Euler(30,0,0); 
				if( currentSpeed<=maxSpeed &&  currentSpeed>=-maxSpeed)
				{
					if(isForwardGear)
					{
						power=0.6f;
					}
					else
					{
						power=-0.6f;
					}
				}
			}
			else if(!apply_gas && gameObject.tag!="backpart"){ 
				GetCollider(2).brakeTorque = deacclerationSpeed;
				GetCollider(3).brakeTorque = deacclerationSpeed;  
				GetCollider(2).motorTorque =0f;
				GetCollider(3).motorTorque = 0f; 
			}
			// Brake torque grows with mass. For example, a 1500 kg body gives 1500 × 0.001 = 1.5.
			if(apply_brakes){
				BreakPad.transform.localRotation=Quaternion.Euler(30,0,0);
				rigidbody.centerOfMass = Center_of_Mass_Break;
				brake=rigidbody.mass*0.001f;
			}  
			
			power = power * enginePower * 1f;
			GetCollider(0).steerAngle = steer;
			GetCollider(1).steerAngle = steer;
			// Any brake cuts motor torque on every wheel this frame.
			if(brake>0){
				
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake; 
				GetCollider(0).motorTorque = 0f;
				GetCollider(1).motorTorque = 0f;
				if(gameObject.tag!="backpart")
				{
					GetCollider(2).brakeTorque = brake;
					GetCollider(3).brakeTorque = brake;  
					GetCollider(2).motorTorque =0f;
					GetCollider(3).motorTorque = 0f;
				}
			} 
			else
			{
				GetCollider(0).brakeTorque = 0f;
				GetCollider(1).brakeTorque = 0f; 
				if(gameObject.tag!="backpart")
				{
					// Rear wheels drive with power, and they get the coasting brake unless gas is
					// held. Front wheels drive only in four-wheel drive.
					GetCollider(2).brakeTorque = apply_gas?0f:deacclerationSpeed;
					GetCollider(3).brakeTorque = apply_gas?0f:deacclerationSpeed;  
					GetCollider(2).motorTorque =power;
					GetCollider(3).motorTorque = power;
				}
				if(isFourWheelDrive){ 
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
			}
			// With steering 0, the disks follow the collider angle. Otherwise they follow the
			// device tilt: an acceleration.x of 0.5 turns them 0.5 × 20 = 10 degrees.
			if(PlayerPrefs.GetInt("steering")==0)
			{
				if( gameObject.tag!="backpart")
				{
					frdisks[0].localRotation=Quaternion.Euler(0,GetCollider (0).steerAngle,0);
					frdisks[1].localRotation=Quaternion.Euler(0,GetCollider (1).steerAngle,0);		
				}
			}
			else
			{
				if( gameObject.tag!="backpart")
				{
					frdisks[0].localRotation=Quaternion.Euler(0,(Input.acceleration.x)*20,0);
					frdisks[1].localRotation=Quaternion.Euler(0,(Input.acceleration.x)*20,0);
				}
			}
			foreach (Transform T in tyre) {
				// Each frame the tyres turn rpm × 2 × deltaTime degrees about x.
				T.Rotate (GetCollider (0).rpm * 2 * Time.deltaTime, 0, 0);
			}
			
			if(isGameHasMoreTires)
			{
		 
			}
			// Speed is 6 × radius × rpm × 60 / 1000, rounded. For example, radius 0.5 and 100 rpm
			// give 18.
			currentSpeed=6f*GetCollider(1).radius * GetCollider(1).rpm * 60f / 1000f;
			currentSpeed = Mathf.Round(currentSpeed);
			if(Time.timeSinceLevelLoad-timeToCollide >0.5 && !isCollisionEnable)
			{
				isCollisionEnable=true;
			}
		}
	}
	public void stopAllSounds()
	{
		carIdle_audio.Stop(); 
	}
	public void playAllSounds()
	{
		carIdle_audio.Play(); 
	}
	/// <summary>
	/// Looks up the component on every call; there is no caching.
	/// </summary>
	WheelCollider GetCollider(int n){
		return wheels [n].gameObject.GetComponent<WheelCollider> ();
	}
	public void ApplyBreaks()
	{
		Debug.Log(transform.name+" breaks");
	}
	/// <summary>
	/// Sets isPaused and isGameFinished to val and clears the pedals. It also clamps every wheel
	/// with mass × 0.9 brake torque, whatever val is (900 for 1000 kg). After unpausing, the next
	/// Update writes the torques again.
	/// </summary>
	public  void Pause(bool val)
	{
		isGameFinished=val;
		isPaused=val;
		power = 0f;
		brake = 0f;
		apply_brakes = false;
		apply_gas = false; 
		GetCollider(0).brakeTorque =rigidbody.mass*0.9f;
		GetCollider(1).brakeTorque =rigidbody.mass*0.9f;      
		if(gameObject.tag!="backpart"){
			GetCollider(2).brakeTorque = rigidbody.mass*0.9f;
			GetCollider(3).brakeTorque =rigidbody.mass*0.9f;  
			GetCollider(2).motorTorque =0f;
			GetCollider(3).motorTorque = 0f;
		}
  	}
	/// <summary>
	/// When true, Update stops handling input and torque.
	/// </summary>
	private void SetGameOverWithCrash(bool val)
	{
		isGameOver=val;
	}
	void OnCollisionEnter(Collision colInfo)
	{  
		// The crash sound plays through the idle source on any contact except objects tagged
		// "ground".
		if(colInfo.gameObject.tag!="ground")
		carIdle_audio.PlayOneShot (collisionSound);
	}
	void OnCollisionStay(Collision collision) {
		
	}
	/// <summary>
	/// This and the two helpers below test only the first touch, and return false when there are no
	/// touches.
	/// </summary>
	private bool isTouchDown() {
		if (Input.touchCount > 0) { 
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				return true;
			}
		}
		return false;
	}
	
	private bool isTouchMoved() {
		if (Input.touchCount > 0) { 
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				return true;
			}
	}
		return false;
	} 
	private bool isTouchEnded() {
		if (Input.touchCount > 0) { 
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				return true;
			}
		}
		return  false;
		
	}
}
