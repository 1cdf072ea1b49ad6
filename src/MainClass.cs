/*
 * Runs a forward-scrolling shooter: the object this sits on travels along +z through a chain of
 * WorldSetScript segments linked by nextWorld, firing pooled balls on taps and losing balls on
 * obstacle contact. Awake sorts the scene's free worlds into per-difficulty pools and fills the
 * starting chain. Update moves the player, recycles a segment once its nextPosition is behind, and
 * raises spawnNewObsticleSet so UbacivanjeDelaSveta appends a new segment after LastWorld.
 * Coroutines run the fly-in, pause, game over and a full rebuild on restart, sharing ballCount,
 * gameOver and paused with the input code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

    public class MainClass : MonoBehaviour {
	
	
	/// <summary>
	/// Parent for the door prefabs spawned in door worlds, so Restart can destroy them all by
	/// clearing its children.
	/// </summary>
	private Transform helpHolder;
	/// <summary>
	/// Fog and background colours for each gate, picked by doorBrojac modulo the array length, so
	/// the colours cycle.
	/// </summary>
	public Color[] bojeMagle;
	public Color[] bojePozadine;
	
	public float playerSpeed;
	private float lastCollisionTime;
	public GameObject Metak;
	public Transform nextTarget;
	public bool rotateCamera;
	/// <summary>
	/// ballCount is static, so every instance and any other script reading MainClass.ballCount
	/// share one counter; Start and Restart reset it from startBallCount.
	/// </summary>
	public static int startBallCount = 60;
	public static int ballCount = startBallCount;
	private Vector3 ballSize = new Vector3(0.556f,0.556f,0.556f);
	private TextMesh numberOfBallsText;
	private AudioSource fireSound;
	public WorldSetScript LastWorld;
	public float startPlayerSpeed = 8f;
	public bool movePlayer = true;
	public float rotationSpeed=1f;
	public WorldSetScript currentWorld;
	private bool firstStart = true;

	private GameObject clickedOn;
	//ball duration and number of balls in start defined by it 
	public float ballDuration = 5f;
	
	public float collisionCoolDown = 0.8f;
	/// <summary>
	/// When true the player moves straight along +z and the world chain drives progress; when false
	/// it steers along a TargetScript waypoint chain instead.
	/// </summary>
	public bool moveOnlyForward = true;

	/// <summary>
	/// Set when a segment is passed or a waypoint reached; Update clears it and starts
	/// UbacivanjeDelaSveta once per request.
	/// </summary>
	private bool spawnNewObsticleSet;
	
	//Svetovi
	//Jednostavni i meduobstacli
	public List<WorldSetScript> freeWorldsEasy = new List<WorldSetScript>();
	
	//Specijalni obstacli
	public List<WorldSetScript> freeWorldsMedium = new List<WorldSetScript>();
	//Jako specijalni obstacli
	public List<WorldSetScript> freeWorldsHard = new List<WorldSetScript>();
	//Svet sa vratima
	public List<WorldSetScript> doorWorld = new List<WorldSetScript>();

	//Bonus stuff obsticli (za sad samo bonus balls object)
	public List<GameObject> bonusStuff = new List<GameObject>();
	
	//Prefabovi za obstacle
	public ObsticleToSpawn[] obsticles;
	
	//Prefab za bonus balls
	public GameObject[] bonus;
	//Prefabovi za vrata
	public GameObject[] doors;
	//Prefabovi jednostavne lopte
	public List<GameObject> ballPool = new List<GameObject>();
	
	
	/// <summary>
	/// Counts recycled segments; its value decides door worlds (every tenth) and the difficulty row
	/// (value / 10).
	/// </summary>
	private int numberOfWorldsPassed = 0;
	
	private bool gameOver=false;
	
	private Vector3 scaleSave;
	
	
	private float currentProgres;
	private TextMesh currentProgresText;
	private TextMesh highScoreText;
	private bool gameStarted = false;
	
	
	private Mesh drzacMesh;
	private Mesh drzacMesh2;
	GameObject buttonPause;
	bool paused;
	
	
	
	
	private TextMesh gateText;
	private TextMesh HighScoreGameOVerText;

	//Verovatnoce XD
	private float totalObsProbabolityEasy=0f;
	private float totalObsProbabolityMedium=0f;
	private float totalObsProbabolityHard=0f;
	private AudioSource gameOverAudio;
	private AudioSource newStageAudio;
	private AudioSource addBallsAudio;
	private AudioSource clickAudio;
	private AudioSource udaracAudio;
	
	//Za pocetak kad je igra istancirana u ovaj awake se setuje sve sto je potrebno sa ovom scenom
	private void Awake(){
		
		// Caps the frame rate; the FPS check in Update compares the measured average against 26.
		Application.targetFrameRate = 60;
		HighScoreGameOVerText = GameObject.Find("HighScoreGameOVerText").TextMesh();
		gateText = GameObject.Find("GateText").TextMesh();
		helpHolder = GameObject.Find("helpHolder").transform;
		drzacMesh = (GameObject.Find("dzac1(Clone)").MeshFilter().mesh);
		drzacMesh2 = (GameObject.Find("drzac2(Clone)").MeshFilter().mesh);
		currentProgresText = GameObject.Find("HighScoreText").TextMesh();
		highScoreText = GameObject.Find("HighScoreBesttext").TextMesh();
		highScoreText.text = PlayerPrefs.GetInt("highscore").ToString();
		
		
		buttonPause = GameObject.Find("buttonPause");
		// Places the pause button holder at the camera's top-right corner: for an orthographic
		// camera half the height is orthographicSize and half the width is aspect times that, e.g.
		// aspect 1.78 and size 5 give (8.9, 5, 0).
		GameObject.Find("buttonPauseHolder").transform.localPosition = new Vector3(GameObject.Find("Camera").camera.aspect*GameObject.Find("Camera").camera.orthographicSize, GameObject.Find("Camera").camera.orthographicSize, 0f);
		// The player stays still until FirstStart or Restart sets movePlayer again.
		movePlayer = false;
		
		//Loadovanje svih audija iz scene
		gameOverAudio =GameObject.Find("soundGameOver").audio;
		newStageAudio = GameObject.Find("soundNewStage").audio;
		addBallsAudio = GameObject.Find("soundAddBalls").audio;
		clickAudio = GameObject.Find("soundClick").audio;
		udaracAudio = GameObject.Find("soundUdarac").audio;
		
		// Every ball already in the scene with tag "Lopta" goes into the reusable pool; firing
		// takes from the end of this list and AddBall puts balls back.
		GameObject[] lopte = GameObject.FindGameObjectsWithTag("Lopta");
		foreach(GameObject lopt in lopte){
			ballPool.Add(lopt);
		}

		//Loadovanje svih svetova iz scene
		WorldSetScript[] svetovi = FindObjectsOfType<WorldSetScript>();
		foreach(WorldSetScript svet in svetovi){
			// Only worlds marked free go into the pools; non-free ones are assumed to already form
			// the starting chain from currentWorld.
			if(svet.free){
				if(svet.tipSveta == TypeOfWorld.RegularWorldEasy){
					freeWorldsEasy.Add(svet);
				}
				if(svet.tipSveta == TypeOfWorld.RegularWorldMedium){
					freeWorldsMedium.Add(svet);
				}
				if(svet.tipSveta == TypeOfWorld.RegularWorldHard){
					freeWorldsHard.Add(svet);
				}
				if(svet.tipSveta == TypeOfWorld.DoorWorld){
					doorWorld.Add(svet);
					// Each free door world found adds 0.2 to playerSpeed, the same amount Update
					// adds whenever a door world is passed and recycled.
					playerSpeed += 0.2f;
				}
			}
			
		}
		
		//Postavljanje prve verovatnoce
		foreach(ObsticleToSpawn obs in obsticles){
			// Totals for each difficulty let RandomObsticle roll a single number over the summed
			// weights instead of normalising them.
			totalObsProbabolityEasy+=obs.probabilityEasy;
			totalObsProbabolityMedium+=obs.probabilityMedium;
			totalObsProbabolityHard+=obs.probabilityHard;
		}
		
		// Needs currentWorld, the obstacle weights and both holder meshes set first, which is why
		// it is the last step of Awake.
		AddStartObsticles();
	} 

	/// <summary>
	/// Number of door slots filled so far across door worlds; it picks the door prefab, the fog
	/// colour and the gate countdown value.
	/// </summary>
	private int doorBrojac;

	//Svetovi prolaze kroz vrata i vrata se otvaraju u zavisnisti koji je svet zadnji startovao
	//Ako su vrata prva startovala onda se otvaraju sad,ako je svet prosao kroz vrata onda se otvaraju narednog trena
	private void DoorOpen(GameObject doorGot){
		if(doorReached){
			doorReached = false;
			doorGot.SendMessage("OpenDoors",SendMessageOptions.DontRequireReceiver);
		}else{
			doorReached = false;
			doorObject = doorGot;
			doorShouldOpen = true;
		}
	}
	
	//Prvobitno postavljanje obsticlova
	private void AddStartObsticles(){
		int brojac = 0;
		WorldSetScript svet = currentWorld;
		while(svet!=null){
			if(svet.tipSveta != TypeOfWorld.DoorWorld){
				// ostali holds the indices still available and choosed the picked ones, so
				// bonusNumber distinct bonus positions are chosen without repeats; e.g. 4
				// positions and bonusNumber 2 could yield indices 3 then 0.
				List<int> ostali = new List<int>();
				List<int> choosed = new List<int>();
				for(int i=0;i<svet.bonusPositions.Length;i++){
					ostali.Add(i);
				}
				int roll =0;
				for(int i=0;i<svet.bonusNumber;i++){
					roll = Random.Range(0,ostali.Count);
					choosed.Add(ostali[roll]);
					ostali.Remove(ostali[roll]);
				}
			
				foreach(int c in choosed){
					// Recycled bonus objects are reused last-in first-out and re-parented to the
					// slot; a fresh bonus[0] is instantiated only when the pool is empty.
					if(bonusStuff.Count>0){
						bonusStuff[bonusStuff.Count-1].transform.position = svet.bonusPositions[c].position;
						bonusStuff[bonusStuff.Count-1].transform.rotation = svet.bonusPositions[c].rotation;
						bonusStuff[bonusStuff.Count-1].transform.parent = svet.bonusPositions[c];
						// The recycled bonus gets an "UnPasive" message on its third child before
						// reuse.
						bonusStuff[bonusStuff.Count-1].transform.GetChild(2).SendMessage("UnPasive");
						bonusStuff.RemoveAt(bonusStuff.Count-1);  
					}else{
						(Instantiate(bonus[0],svet.bonusPositions[c].position,svet.bonusPositions[c].rotation) as GameObject).transform.parent = svet.bonusPositions[c];
					}
			}
			GameObject obj;
			Transform child;
			// Every obstacle slot gets a prefab picked by weighted roll for this segment's
			// difficulty, parented to the slot so it moves and is cleared with the segment.
			foreach(Transform trans in svet.obsticlePositions){
				brojac++;
				int obsticleIndex = RandomObsticle(svet);
				obj = (Instantiate(obsticles[obsticleIndex].obsticle,trans.position,trans.rotation) as GameObject);
				obj.transform.parent = trans;
				// Any holder meshes under "drzaci" or "drzac2" are swapped for the meshes taken
				// from the scene objects in Awake.
				child = obj.transform.GetChild(0).FindChild("drzaci");
				if(child!=null){
					for(int i=0;i<child.childCount;i++){
						child.GetChild(i).MeshFilter().mesh = drzacMesh;
					}
				}
				child = obj.transform.GetChild(0).FindChild("drzac2");
				if(child!=null){
					for(int i=0;i<child.childCount;i++){
						child.GetChild(i).MeshFilter().mesh = drzacMesh2;
					}
				}
			}

			
				}

				svet = svet.nextWorld;
			brojac++;
				
		}

	}

	//Bonusi idu u listu umesto da se brisu,tako da mogu da se reciklira gen objekti 
	private void AddToBonus(GameObject stuff){
		// Receives bonus objects by message so they can be placed again later instead of being
		// created anew.
		bonusStuff.Add(stuff);
	}
	
	//U startu se setuju svi potrebni data
	private void Start() {
		// Resets the shared static counter, since it keeps its value from an earlier scene load.
		ballCount = startBallCount;
		fireSound = GameObject.Find("soundFire").audio;
		numberOfBallsText = GameObject.Find("numberOfBallsText").TextMesh();
		numberOfBallsText.text = ballCount.ToString();
		
	}
	
	//Dodavanje lopti kad se prodje kroz vrata
	private void Add3(){
		// Adds 5 balls, refreshes the counter text and plays the counter animation and one
		// particle burst on the camera's first child.
		ballCount+=5;
		numberOfBallsText.text = ballCount.ToString();
		numberOfBallsText.animation.Play();
		Camera.main.transform.GetChild(0).particleSystem.Emit(1);

		if(SoundManager.soundOn == true){
			addBallsAudio.Play();
		}
	}

	//trigger za vrata ili za loptu
	private void OnTriggerEnter(Collider collision) {
		
		// Layer 14 drives the gate handling: door opening handshake, stage sound, fog colour and
		// the countdown text.
		if(collision.gameObject.layer==14){
			// Completes the handshake begun in DoorOpen: if the door arrived first it opens now,
			// otherwise doorReached tells DoorOpen to open immediately when it runs.
			if(doorShouldOpen){
				doorShouldOpen =false;
				doorObject.SendMessage("OpenDoors",SendMessageOptions.DontRequireReceiver);
			}else{
				doorReached = true;
			}		
			
			if(SoundManager.soundOn == true){
				newStageAudio.audio.Play();
			}
			
			
			RenderSettings.fogColor = bojeMagle[doorBrojac%bojeMagle.Length];
			Camera.main.backgroundColor = bojeMagle[doorBrojac%bojeMagle.Length];
			
			// Shows 20 - doorBrojac as a countdown; once doorBrojac passes 20 the value would be
			// negative, so one of three fixed strings is shown instead.
			if(20-doorBrojac<0){
				int rnd = Random.Range(0,3);
				if(rnd ==0){
					gateText.text = "42";
				}
				if(rnd ==1){
					gateText.text = "9000+";
				}
				if(rnd ==2){
					gateText.text = "666";
				}
				
			}else{
				gateText.text = (20-doorBrojac).ToString();
			}
			gateText.transform.parent.animation.Play();
			
		}else{
			// A lastCollisionTime of 0 means no hit yet; otherwise hits within collisionCoolDown
			// seconds (0.8 by default) of the last one are ignored, so one contact cannot cost
			// balls several times.
			if(lastCollisionTime == 0 || lastCollisionTime + collisionCoolDown < Time.time){
				
				
				
				//trigger za metak
				if(collision.gameObject.layer==8){
					// A kinematic body on layer 8 is an intact obstacle piece; a non-kinematic one
					// is handled the same way only when it carries DebriefScript.
					if(collision.rigidbody.isKinematic == true){
						
						Camera.main.transform.GetChild(1).particleSystem.Emit(1);
						Camera.main.animation.Play();
						
						lastCollisionTime = Time.time;
						// Takes 10 balls but never below zero, e.g. 7 balls become 0; Update then
						// sees zero and starts StopPlayer.
						ballCount = Mathf.Clamp(ballCount-10,0,ballCount);
						
						if(SoundManager.soundOn == true){
							udaracAudio.Play();
						}
						
						numberOfBallsText.text = ballCount.ToString();
						numberOfBallsText.animation.Play();
						collision.transform.parent.SendMessage("Broken");
						
						if(SoundManager.soundOn == true){
							collision.transform.parent.SendMessage("PlayAudio");
						}
						
						
						// Making the piece non-kinematic hands it to physics, so the impulse below
						// knocks it up and forward.
						collision.rigidbody.isKinematic = false;
						
						//hair
						collision.transform.parent.GetComponent<ParentBreakScript>().particli.transform.position = transform.position+Vector3.forward*2;
						collision.transform.parent.GetComponent<ParentBreakScript>().particli.Emit(10);
						
						
						collision.rigidbody.AddForce(new Vector3(0,3,10),ForceMode.Impulse);
						collision.SendMessage("Hit");
					}else{
						if(collision.gameObject.GetComponent<DebriefScript>()!=null){
							
							Camera.main.transform.GetChild(1).particleSystem.Emit(1);
							Camera.main.animation.Play();
							
							lastCollisionTime = Time.time;
							ballCount = Mathf.Clamp(ballCount-10,0,ballCount);
							
							if(SoundManager.soundOn == true){
								udaracAudio.Play();
							}
							
							numberOfBallsText.text = ballCount.ToString();
							numberOfBallsText.animation.Play();
							collision.transform.parent.SendMessage("Broken");
							
							if(SoundManager.soundOn == true){
								collision.transform.parent.SendMessage("PlayAudio");
							}

							collision.rigidbody.isKinematic = false;
							
							//hair
							collision.transform.parent.GetComponent<ParentBreakScript>().particli.transform.position = transform.position+Vector3.forward*2;
							collision.transform.parent.GetComponent<ParentBreakScript>().particli.Emit(10);
							
							
							collision.rigidbody.AddForce(new Vector3(0,3,10),ForceMode.Impulse);
							collision.SendMessage("Hit");
							
						}
						
					}
				}
				
				//trigger za loptu
				if(collision.gameObject.layer==11){
						// Layer 11 contact only costs balls and plays feedback; nothing is broken
						// or pushed.
						Camera.main.animation.Play();
						
						lastCollisionTime = Time.time;
						ballCount = Mathf.Clamp(ballCount-10,0,ballCount);
						
						if(SoundManager.soundOn == true){
							udaracAudio.Play();
						}
						
						numberOfBallsText.text = ballCount.ToString();
						numberOfBallsText.animation.Play();
						
						Camera.main.transform.GetChild(1).particleSystem.Emit(1);
				}
			}
		}
		
		
		
		
	}
	
	private void AddBall(GameObject ball){
		// Returns a fired ball to the pool by message so the fire code can reuse it.
		ballPool.Add(ball);
	}
	
	//Priblizno FPS definisan sa float brojem,radi racunanja toga da LowPerformance automatski
	//isklucuje lopte ispod njega
	float timeleft;  
	float accum=0; //FPS accumulated over the interval
	int frames = 0; //Frames drawn over the interval
	int countFps = 0;
	
	bool disable = true;
	
	/// <summary>
	/// Set to 3, reset to 0 on a door world and incremented for each regular world appended.
	/// </summary>
	private int difInLevel = 3;
	
	/// <summary>
	/// Twenty rows of easy/medium/hard weights summing to 10, one row per ten passed worlds;
	/// RandomWorld decrements the chosen entry, so the table changes during play and Restart
	/// rebuilds it.
	/// </summary>
	int[,] rasporedNivoa ={{10,0,0},
			       {9,1,0},{8,2,0},{7,3,0},
			       {7,2,1},{6,3,1},{5,3,2},
				   {4,4,2},{4,3,3},
				   {3,4,3},{2,5,3},
				   {2,4,4},{1,5,4},
				   {1,4,5},{0,5,5},
				   {0,4,6},{0,3,7},
				   {0,2,8},{0,1,9},
				   {0,0,10}};
	
	
	private void Update() {
		// While still enabled, averages timeScale / deltaTime over all frames; each frame below 26
		// counts up and each other frame counts down, and reaching 15 turns off the Vignetting
		// effect and stops checking for good.
		if(disable && Time.deltaTime>0f){
			//FPS COUNTER
			timeleft -= Time.deltaTime;
	        accum += Time.timeScale/Time.deltaTime;
	        ++frames;
			float fps = accum/frames;
			
			if(fps<26){
				countFps++;
			}else{
				countFps--;
			} 
			
			if(countFps>=15){
				disable=false;
				Camera.main.GetComponent<Vignetting>().enabled=false;
			}
		}
		
		//GOTAP
		if(gameOverTap){
			if(Input.GetMouseButtonUp(0)){
				GameObject.Find("GameOverButton").animation.Play("Start odlazi");
				GameObject.Find("StartButton").animation.Play("Start pojavljuje");
				GameObject.Find("StartButton").collider.enabled = true;
				gameOverTap = false;
				GameObject.Find("quitButton").renderer.enabled = true; 
				GameObject.Find("quitButton").collider.enabled = true;
			}
			
			if(Input.GetKeyUp(KeyCode.Escape)){
	            // Calls the Java method "ShowAdExit" on the current Android activity through
	            // UnityPlayer.
	            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
	                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
	                    obj_Activity.Call("ShowAdExit");
	                }
	            } 
			}
			
			return;
		}
		//Igra
		if(movePlayer){
			// Progress is shown rounded with no decimals.
			currentProgresText.text = currentProgres.ToString("F0");
			if(moveOnlyForward){
				//Idi ravno kao sarko
				transform.position +=Vector3.forward*playerSpeed*Time.deltaTime;
				currentProgres+=playerSpeed*Time.deltaTime;
				//Pocetak ubacivanja novog sveta kada trenutni svet prode kroz svoje vrata 
				if(currentWorld.nextPosition.position.z<transform.position.z){
					numberOfWorldsPassed++;
					spawnNewObsticleSet = true;
					currentWorld.free = true;
					//Ovde se dodaje svet koji je istekao u listu
					if(currentWorld.tipSveta == TypeOfWorld.RegularWorldEasy){
						freeWorldsEasy.Add(currentWorld);
					}
					if(currentWorld.tipSveta == TypeOfWorld.RegularWorldMedium){
						freeWorldsMedium.Add(currentWorld);
					}
					if(currentWorld.tipSveta == TypeOfWorld.RegularWorldHard){
						freeWorldsHard.Add(currentWorld);
					}
					if(currentWorld.tipSveta == TypeOfWorld.DoorWorld){
						doorWorld.Add(currentWorld);
						playerSpeed += 0.2f;
					}
					//Brisu se svi obsticleri
					foreach(Transform trans in currentWorld.obsticlePositions){
						// Loops backwards because detaching a child shifts the indices of those
						// after it; detached obstacles and bonuses stay in the scene at their
						// world positions.
						for(int ch = trans.childCount-1;ch>=0;ch--){
							if(trans!=null && trans.GetChild(ch)!=null){
								trans.GetChild(ch).parent = null;
							}
						}
					}
					foreach(Transform trans in(currentWorld.bonusPositions)){
						for(int ch = trans.childCount-1;ch>=0;ch--){
							if(trans!=null && trans.GetChild(ch)!=null){
								trans.GetChild(ch).parent = null;
							}
						}
					}
										
					// The chain moves on; the freed segment stays placed until UbacivanjeDelaSveta
					// or Restart moves it.
					currentWorld = currentWorld.nextWorld;
				}
				
			}else{
			
			//Rotiranje kamere u zavisnisti od targeta
			if(rotateCamera){
				// Turns the player toward the waypoint at no more than rotationSpeed degrees per
				// second.
				Quaternion lookRotation = Quaternion.LookRotation(nextTarget.position - transform.position);
				transform.rotation = Quaternion.RotateTowards (transform.rotation, lookRotation, rotationSpeed * Time.deltaTime);
			}
			
			Vector3 forward =transform.TransformDirection(Vector3.forward);
			float forwardRotation = transform.localEulerAngles.y;
			
			// Yaw angles are folded from 0..360 into -180..180 before they are compared.
			if(forwardRotation > 180){
				forwardRotation-=360;
			}
			
			Vector3 toNextTarget = nextTarget.position - transform.position;
			float rightRotation = Quaternion.LookRotation(toNextTarget).eulerAngles.y;
			
			if(rightRotation > 180){
				rightRotation-=360;
			}
			
			
			rightRotation -= forwardRotation ;
			
			if(rightRotation>180){
				rightRotation -=360;
			}
			
			transform.position += forward * playerSpeed*Time.deltaTime;
			
			//Menja se i svet ako je stigao neki target..
			if(Mathf.Abs(Vector3.Distance(transform.position,nextTarget.position))<0.1f){
				TargetScript reachedTarget = nextTarget.GetComponent<TargetScript>();
				nextTarget = reachedTarget.nextTarget;
				spawnNewObsticleSet = true;
				Debug.Log(3333);
				if(reachedTarget.rotateCamera){
					rotateCamera = true;
					rotationSpeed = reachedTarget.rotationSpeed;
				}else{
					rotateCamera = false;
				}
				
				// With no further waypoint the player targets itself and stops moving.
				if(nextTarget == null){
					nextTarget = transform;
					movePlayer = false;
				}
			}
			}
		} 
		//Ovde je logika za palucem ko radi pucanja i animacije
		if(Input.touchCount>1){
			foreach (Touch touchs in Input.touches) {
					if(touchs.phase == TouchPhase.Began){
						// Firing needs a started, running, unpaused game and at least one ball
						// left.
						if(gameStarted && !gameOver && !paused && ballCount>0){
							if(ballPool.Count>0){
								ballCount--;
								numberOfBallsText.text = ballCount.ToString();
								if(SoundManager.soundOn == true) fireSound.Play();
								
						
								Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(touchs.position.x,touchs.position.y,-10f));
						
								// Takes the last pooled ball, restores its scale and turns physics
								// back on before placing it.
								GameObject newBall = ballPool[ballPool.Count-1];
								ballPool.RemoveAt(ballPool.Count-1);
								newBall.transform.localScale = ballSize;
								newBall.rigidbody.isKinematic = false;
								
								//Kako radi aktiviranje lopte
								/* 1.Napravi se objekat u odnosu na poziciju misa na ekranu i to se prvo posalje na koliziju
								 * 2.Napravi se talac za vektor samim tim svim nebitnim racunanjima direkcije
								 * 3.Talac stavi u odnosu na lopu da bi je vektor drznoga ude rovno gde i taj objekat*/
								
								newBall.transform.parent = transform;
								newBall.rigidbody.velocity = Vector3.zero;
								// Places the ball just ahead of the player, mirrored against the
								// screen point and scaled down by 32, then unparents it so it
								// flies free of the player.
								newBall.transform.localPosition = new Vector3(-worldPoint.x/(32), -worldPoint.y/(32)-0.3f,1.4f);
								newBall.transform.parent = null;
								
								Vector3 aimOrigin = new Vector3(worldPoint.x,worldPoint.y-1.6f,worldPoint.z+1.4f);
								// Aims from a point offset from the tap toward the ball's spawn
								// point; speed is 20 * (1.2 + 0.13 * playerSpeed / 8), e.g. 26.6
								// at speed 8.
								newBall.rigidbody.velocity = (newBall.transform.position-aimOrigin).normalized *20*((playerSpeed)/8+1.2f-(playerSpeed)/8* 0.87f);
								newBall.rigidbody.AddTorque(new Vector3(Random.Range(-1.5f,1.5f),Random.Range(-1.5f,1.5f),Random.Range(-1.5f,1.5f))*100); 
								newBall.SendMessage("Activated");
								
							}else{
								ballCount--;
								numberOfBallsText.text = ballCount.ToString();
								if(SoundManager.soundOn == true) fireSound.Play();
								Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(touchs.position.x,touchs.position.y,-10f));
								
								// With the pool empty a new Metak is created instead; it gets the
								// same position and velocity but no torque and no "Activated"
								// message.
								GameObject newBall = Instantiate(Metak) as GameObject;
								newBall.transform.parent = transform;
								newBall.transform.localPosition = new Vector3(-worldPoint.x/(32), -worldPoint.y/(32)-0.3f,1.4f);
								newBall.transform.parent = null;
								
								Vector3 aimOrigin = new Vector3(worldPoint.x,worldPoint.y-1.6f,worldPoint.z+1.4f);
								newBall.rigidbody.velocity = (newBall.transform.position-aimOrigin).normalized *20*((playerSpeed)/8+1.2f-(playerSpeed)/8* 0.87f);
							}
							
						}
					}
				}
		}else{
		if(Input.GetMouseButtonDown(0)) {
			
			// A press on a layer-10 object is treated as a button press, not a shot.
			clickedOn = RaycastFunct(Input.mousePosition);
			
			if(clickedOn == null){
	            if(gameStarted && !gameOver && !paused && ballCount>0){
					if(ballPool.Count>0){
						ballCount--;
						numberOfBallsText.text = ballCount.ToString();
						if(SoundManager.soundOn == true) fireSound.Play();
					
						Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-10f));
						
						GameObject newBall = ballPool[ballPool.Count-1];
						ballPool.RemoveAt(ballPool.Count-1);
						newBall.transform.localScale = ballSize;
						newBall.rigidbody.isKinematic = false;
						
						//Kako radi aktiviranje lopte
						/* 1.Napravi se objekat u odnosu na poziciju misa na ekranu i to se prvo posalje na koliziju
						 * 2.Napravi se talac za vektor samim tim svim nebitnim racunanjima direkcije
						 * 3.Talac stavi u odnosu na lopu da bi je vektor drznoga ude rovno gde i taj objekat*/
						
						newBall.transform.parent = transform;
						newBall.rigidbody.velocity = Vector3.zero;
						newBall.transform.localPosition = new Vector3(-worldPoint.x/(32), -worldPoint.y/(32)-0.3f,1.4f);
						newBall.transform.parent = null;
						
						Vector3 aimOrigin = new Vector3(worldPoint.x,worldPoint.y-1.6f,worldPoint.z+1.4f);
						newBall.rigidbody.velocity = (newBall.transform.position-aimOrigin).normalized *20*((playerSpeed)/8+1.2f-(playerSpeed)/8* 0.87f);
						newBall.rigidbody.AddTorque(new Vector3(Random.Range(-1.5f,1.5f),Random.Range(-1.5f,1.5f),Random.Range(-1.5f,1.5f))*100); 
						newBall.SendMessage("Activated");
						
					}else{
						ballCount--;
						numberOfBallsText.text = ballCount.ToString();
						if(SoundManager.soundOn == true) fireSound.Play();
						Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-10f));
						
						GameObject newBall = Instantiate(Metak) as GameObject;
						newBall.transform.parent = transform;
						newBall.transform.localPosition = new Vector3(-worldPoint.x/(32), -worldPoint.y/(32)-0.3f,1.4f);
						newBall.transform.parent = null;
						
						Vector3 aimOrigin = new Vector3(worldPoint.x,worldPoint.y-1.6f,worldPoint.z+1.4f);
						newBall.rigidbody.velocity = (newBall.transform.position-aimOrigin).normalized *20*((playerSpeed)/8+1.2f-(playerSpeed)/8* 0.87f);
					}
					
				}
			}else{
				//Druga logika za pucanje nema veze sa paluc upravo ovde
				AnimateButton(clickedOn,1);
			}
		}
		}
		
		//Prekid klika za pucanj
		if( Input.GetMouseButtonUp(0) && clickedOn!= null ) {
            // Restores the button's scale and acts only if the release ray hits the same object
            // that was pressed.
            AnimateButton(clickedOn,2);
			GameObject hitPos =  RaycastFunct(Input.mousePosition);
            if( hitPos == clickedOn ) {
				//Ovde se definise sta ko radi dali je pauza/ponovo pokreni/izadi
				if(hitPos.name == "Interfejs2_3"){
					// Resume button: stops any running fade-out, plays the pause animation
					// backwards at five times speed and fades time back in.
					StopCoroutine("Pause");
					paused = false;
					buttonPause.animation["Pauza pretisnuta"].speed = -5f;
					buttonPause.animation["Pauza pretisnuta"].normalizedTime = 1f;
					buttonPause.animation.Play("Pauza pretisnuta");
					StartCoroutine("UnPause");
				}
				if(hitPos.name == "Interfejs2_1"){
					StopCoroutine("Pause");
					using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							obj_Activity.Call("ShowAdExit");
						} 
					}
					
				}
				if(hitPos.name =="Interfejs2_2"){
					// Restart button: turns off the player's first child's collider, marks game
					// over, restores normal time and starts the full rebuild.
					transform.GetChild(0).collider.enabled = false;
					gameOver=true;
					movePlayer = false;
					Time.timeScale = 1f;
					paused = false;
					buttonPause.animation["Pauza pretisnuta"].speed = -1f;
					buttonPause.animation["Pauza pretisnuta"].normalizedTime = 1f;
					buttonPause.animation.Play("Pauza pretisnuta");
					StopCoroutine("Pause");
					StartCoroutine("Restart");
					
				}
				//Pauza
				if(hitPos.name == "buttonPause"){
					// The pause button toggles between the Pause and UnPause fades, stopping the
					// other one first so both never run together.
					if(paused){
						StopCoroutine("Pause");
						paused = false;
						buttonPause.animation["Pauza pretisnuta"].speed = -5f;
						buttonPause.animation["Pauza pretisnuta"].normalizedTime = 1f;
						buttonPause.animation.Play("Pauza pretisnuta");
						StartCoroutine("UnPause");
					}else{
						StopCoroutine("UnPause");
						buttonPause.animation["Pauza pretisnuta"].speed = 1f;
						buttonPause.animation["Pauza pretisnuta"].normalizedTime = 0f;
						buttonPause.animation.Play("Pauza pretisnuta");
						StartCoroutine("Pause");
						paused = true;
					}
				}
				//Prvi Izlaz
				if(hitPos.name == "quitButton"){
					using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							obj_Activity.Call("ShowAdExit");
						} 
					}  
				}
				
				//Start
				if(hitPos.name == "StartButton"){
					// Hides the start and quit buttons; the first press runs FirstStart, later
					// presses after game over run Restart.
					GameObject.Find("StartButton").collider.enabled = false;
					GameObject.Find("quitButton").renderer.enabled = false;
					GameObject.Find("quitButton").collider.enabled = false;
					hitPos.animation.Play("Start odlazi");
					if(!firstStart){
						StartCoroutine("Restart");
					}else{
						firstStart = false;
						StartCoroutine("FirstStart");
					}
				}
				
				
            }
        }
		
		//Loser END
		if(ballCount==0 && !gameOver){
			gameOver = true;
			StartCoroutine("StopPlayer");
		}
		//Ubacivanje svetova
		if(spawnNewObsticleSet){
			spawnNewObsticleSet = false;
			StartCoroutine("UbacivanjeDelaSveta");
		}
		
		//Input za igru PC
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Escape toggles pause while the pause button is active; otherwise it calls
			// "ShowAdExit" on the Android activity.
			if(buttonPause.collider.enabled){
				if(paused){
					StopCoroutine("Pause");
					paused = false;
					buttonPause.animation["Pauza pretisnuta"].speed = -5f;
					buttonPause.animation["Pauza pretisnuta"].normalizedTime = 1f;
					buttonPause.animation.Play("Pauza pretisnuta");
					StartCoroutine("UnPause");
				}else{
					StopCoroutine("UnPause");
					buttonPause.animation["Pauza pretisnuta"].speed = 1f;
					buttonPause.animation["Pauza pretisnuta"].normalizedTime = 0f;
					buttonPause.animation.Play("Pauza pretisnuta");
					paused = true;
					StartCoroutine("Pause");
				}
			}else{
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						obj_Activity.Call("ShowAdExit");
					} 
				} 
			}
		}
	}
	
	
	//Pauza iz gasi vreme igre
	private IEnumerator Pause(){
		// Waits one frame, then lowers timeScale by 0.05 per frame until it reaches 0, a fade of
		// 20 frames from 1.
		yield return null;
		while(Time.timeScale>0){
			Time.timeScale = Mathf.Clamp01(Time.timeScale-0.05f);
			yield return null;
		} 
	}
	//Unpause vraca vreme igre
	private IEnumerator UnPause(){
		// Waits one frame, then raises timeScale by 0.1 per frame up to 1, about 10 frames from 0.
		yield return null;
		while(Time.timeScale<1){           
			Time.timeScale = Mathf.Clamp01(Time.timeScale+0.1f);
			yield return null;
		}
	}
	
	//Pocetak igre
	private IEnumerator FirstStart(){
		// Flies in at speed 100 until within 15 units of the first segment's start.
		playerSpeed = 100f;
		//"Uhvatanje" za prvi svet
		while(transform.position.z<currentWorld.transform.position.z-15){
			transform.position += Vector3.forward * playerSpeed*Time.deltaTime;
			yield return null;
		}
		
		movePlayer = true;
		gameStarted = true;
		// Chosen so speed falls from its current value to startPlayerSpeed in about 0.3 seconds,
		// e.g. (100 - 8) / 0.3 ≈ 307 units per second.
		float smCount = (playerSpeed - startPlayerSpeed)/0.3f;
		//Postepeni pad brzine u lagano
		while(startPlayerSpeed<playerSpeed){ 
			playerSpeed -= smCount*Time.deltaTime;
			
			yield return null;
		}
		// Ends 0.2 below startPlayerSpeed, e.g. 7.8 for the default of 8.
		playerSpeed = startPlayerSpeed-0.2f;
		
		buttonPause.SpriteRenderer().enabled = true;
		buttonPause.collider.enabled = true;
	}
	
	//Svaki put posle izgubljeno igre ide ovaj reset za novi start
	private IEnumerator Restart(){
		yield return null;
		
		//Vracanje rasporeda nivoa
		rasporedNivoa = 
		new int[,]{{10,0,0},
			       {9,1,0},{8,2,0},{7,3,0},
			       {7,2,1},{6,3,1},{5,3,2},
				   {4,4,2},{4,3,3},
				   {3,4,3},{2,5,3},
				   {2,4,4},{1,5,4},
				   {1,4,5},{0,5,5},
				   {0,4,6},{0,3,7},
				   {0,2,8},{0,1,9},
				   {0,0,10}};
		difInLevel = 3;
		
		// Flies on at 50 units per second past the end of the last segment before rebuilding.
		while(transform.position.z<LastWorld.nextPosition.position.z){
			transform.position += (Vector3.forward*50)*Time.deltaTime;
			yield return null;
		} 
		
		yield return null;
		//Prirodno privici kamere u odnosu na prezentovanje Fog kontrolne opcije...
		while(RenderSettings.fogColor != Color.white)
		{
			// Lightens fog and background by 0.05 per channel each frame until white, at most 20
			// frames.
			RenderSettings.fogColor = new Color(Mathf.Clamp(RenderSettings.fogColor.r+0.05f,0,1),Mathf.Clamp(RenderSettings.fogColor.g+0.05f,0,1),Mathf.Clamp(RenderSettings.fogColor.b+0.05f,0,1));
			Camera.main.backgroundColor = RenderSettings.fogColor;
			yield return null;
		}
		
		//Extra svetovi
		transform.position = new Vector3(0,1.346825f,-200f);
		WorldSetScript[] all = FindObjectsOfType<WorldSetScript>();
		foreach(WorldSetScript svet in all){
			if(!svet.free){
				//MORAS OVO DA RESETUJES
				svet.free = true;
				svet.nextWorld=null;
				
				
				if(svet.tipSveta == TypeOfWorld.RegularWorldEasy){
					freeWorldsEasy.Add(svet);
				}
				if(svet.tipSveta == TypeOfWorld.RegularWorldMedium){
					freeWorldsMedium.Add(svet);
				}
				if(svet.tipSveta == TypeOfWorld.RegularWorldHard){
					freeWorldsHard.Add(svet);
				}
				if(svet.tipSveta == TypeOfWorld.DoorWorld){
					doorWorld.Add(svet);
				}
				svet.transform.position = new Vector3(-250f,0f,0f);
			}
		}

		doorBrojac = 0;

		// Destroy takes effect only at the end of the frame, so the indices stay valid while this
		// loop runs.
		for(int i=0;i<helpHolder.childCount;i++){
			Destroy(helpHolder.GetChild(i).gameObject);
		}

		ParentBreakScript[] allObsticles = FindObjectsOfType<ParentBreakScript>();
		foreach(ParentBreakScript obsticle in allObsticles){
			if(obsticle!= null){
				// Removes each breakable obstacle's realParent, including those left in the scene
				// after their segment was recycled.
				if(obsticle.realParent != null) {
					Destroy(obsticle.realParent);
				}
			}
		}

		ThrowerScript[] allThrowers = FindObjectsOfType<ThrowerScript>();
		foreach(ThrowerScript thrower in allThrowers){
			if(thrower!=null){
				Destroy(thrower);
			}
		}
		
		//Brisanje da nema bonusa i onda resetovanje
		bonusStuff = new List<GameObject>();

		// The new chain is door world 0 at z = -130 followed by the first three free easy worlds,
		// so at least three easy and one door world must be free here.
		WorldSetScript w1 = freeWorldsEasy[0];
		WorldSetScript w2 = freeWorldsEasy[1]; 
		WorldSetScript w3 = freeWorldsEasy[2];
		numberOfWorldsPassed=0;
		doorWorld[0].transform.position = new Vector3(0,-4.155046f,-130f);
		currentWorld = doorWorld[0];
		doorWorld[0].free = false;
		doorWorld.RemoveAt(0);
		
		freeWorldsEasy[0].transform.position = currentWorld.nextPosition.position; 
		currentWorld.nextWorld = w1;
		w1.free = false;
		w2.transform.position = 
			w1.nextPosition.position;
		(currentWorld.nextWorld).nextWorld = w2;
		w2.free = false;
		w3.transform.position = 
			w2.nextPosition.position;
		w2.nextWorld = w3;
		w3.free = false;
		LastWorld = w3;
		
		
			
		
		// The three chained worlds leave the pool so UbacivanjeDelaSveta cannot pick them again.
		freeWorldsEasy.Remove(w1);
		freeWorldsEasy.Remove(w2);
		freeWorldsEasy.Remove(w3);
		
	
		
		AddStartObsticles();
		
		// Same fly-in and slow-down as FirstStart, then every run value is reset.
		playerSpeed = 100f;
		while(transform.position.z<currentWorld.transform.position.z-15){
			transform.position += Vector3.forward * playerSpeed*Time.deltaTime;
			yield return null;
		}
		movePlayer = true;
		gameStarted = true;
		float smCount = (playerSpeed - startPlayerSpeed)/0.3f;
		while(startPlayerSpeed<playerSpeed){ 
			playerSpeed -= smCount*Time.deltaTime;
			yield return null;
		}
		// Turns the player's first child's collider back on now that the new run has begun.
		transform.GetChild(0).collider.enabled = true;
		playerSpeed = startPlayerSpeed-0.2f;
		gameOver=false;
		ballCount = startBallCount;
		numberOfBallsText.text = ballCount.ToString();
		movePlayer = true;
		currentProgres = 0f;
		gameStarted = true;
		buttonPause.SpriteRenderer().enabled = true;
		buttonPause.collider.enabled = true;
	}
	
	//Loser ending
	private IEnumerator StopPlayer(){
			// Waits 1.6 seconds and checks again; if balls came back in the meantime gameOver is
			// cleared and play goes on.
			yield return new WaitForSeconds(1.6f);
			if(ballCount<=0){
				if(SoundManager.soundOn == true){
					gameOverAudio.Play();
				}
				
				
				transform.GetChild(0).collider.enabled = false;
				
				buttonPause.SpriteRenderer().enabled = false;
				buttonPause.collider.enabled = false;
				gameOver = true;
				// Halves the current speed per second of time, so the player stops in about two
				// seconds; the clamp stops it exactly at zero.
				float smCount = playerSpeed/2f;
				while(playerSpeed != 0f){
					playerSpeed -= smCount*Time.deltaTime;
					if(playerSpeed<0f){
						playerSpeed = 0f;
					}
					yield return null;
				}
				Debug.Log(currentProgres);
				movePlayer = false;
				
				yield return new WaitForSeconds(1f);
				Debug.Log(currentProgres+">"+PlayerPrefs.GetInt("highscore"));
				// The stored high score is an int, so the progress is cut down to a whole number
				// when saved.
				if(currentProgres > PlayerPrefs.GetInt("highscore")){
					PlayerPrefs.SetInt("highscore",(int)currentProgres);
					PlayerPrefs.Save();
					highScoreText.text = currentProgresText.text;
				}
				
				// Hands input to the game-over tap branch at the top of Update.
				gameOverTap = true;
				
				GameObject.Find("GameOverButton").animation.Play("Start pojavljuje");
				
				HighScoreGameOVerText.text = currentProgresText.text;
				
				HighScoreGameOVerText.renderer.enabled = true;
				
			}else{
				gameOver=false;
			}
			
			// Calls the Android activity's "ShowAd" only when the loss stood.
			if(gameOver)
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("ShowAd");
				} 
			}
	}
	
	//Ubacivanje novog sveta
	private IEnumerator UbacivanjeDelaSveta(){
			yield return null;
			// Every tenth passed world from 10 on is a door world, e.g. 10, 20, 30; other counts
			// append a regular segment.
			if(numberOfWorldsPassed>9 && numberOfWorldsPassed%10==0){
					int randomIndex=UnityEngine.Random.Range(0,doorWorld.Count);
					WorldSetScript svet = doorWorld[randomIndex];
					doorWorld.RemoveAt(randomIndex);
					difInLevel = 0;
					svet.free = false;
					svet.transform.position = new Vector3(0,-4.155046f,LastWorld.nextPosition.position.z);
					LastWorld.nextWorld = svet;
					LastWorld = LastWorld.nextWorld;
					
					
					foreach(Transform trans in LastWorld.obsticlePositions){
						// Each door slot gets the prefab for the current doorBrojac, or the last
						// prefab once doorBrojac passes the array; doors go under helpHolder so
						// Restart can clear them.
						if(doors.Length <= doorBrojac){
							(Instantiate(doors[doors.Length-1],trans.position,Quaternion.identity) as GameObject).transform.parent = helpHolder;	
						}else{
							(Instantiate(doors[doorBrojac],trans.position,Quaternion.identity) as GameObject).transform.parent = helpHolder;
						}
						doorBrojac++;
					}
					
					
			}else{
				// One difficulty level per ten passed worlds, e.g. 23 gives level 2 and row
				// {8,2,0}.
				int levelMon = numberOfWorldsPassed/10;
				Debug.Log("LEVEL: "+levelMon);
				
				int indexZaSvet;
				
				// The table has rows 0 to 19, so level 20 and above always uses hard worlds.
				if(levelMon>=20){
					indexZaSvet = 2;
				}else{
					indexZaSvet = RandomWorld(levelMon);
				}
				
				//les:0; medium:1; hard:2;
				WorldSetScript svet;
				if(indexZaSvet==0){
					int randomIndex = UnityEngine.Random.Range(0,freeWorldsEasy.Count);
					svet = freeWorldsEasy[randomIndex];
					freeWorldsEasy.RemoveAt(randomIndex);
				}else if(indexZaSvet==1){
					int randomIndex = UnityEngine.Random.Range(0,freeWorldsMedium.Count);
					svet = freeWorldsMedium[randomIndex];
					freeWorldsMedium.RemoveAt(randomIndex);
				}else{
					int randomIndex = UnityEngine.Random.Range(0,freeWorldsHard.Count);
					svet = freeWorldsHard[randomIndex];
					freeWorldsHard.RemoveAt(randomIndex);
				}
				difInLevel++;
				svet.free = false;
				svet.transform.position = new Vector3(0,-4.155046f,LastWorld.nextPosition.position.z);
				LastWorld.nextWorld = svet;
				LastWorld = LastWorld.nextWorld;
				
				// Waits one frame after placing the segment before filling it with bonuses and
				// obstacles.
				yield return null;
				
				List<int> ostali = new List<int>();
				List<int> choosed = new List<int>();
				for(int i=0;i<LastWorld.bonusPositions.Length;i++){
					ostali.Add(i);
				}
				int roll =0;
				for(int i=0;i<LastWorld.bonusNumber;i++){
					roll = Random.Range(0,ostali.Count);
					choosed.Add(ostali[roll]);
					ostali.Remove(ostali[roll]);
				}
			
				foreach(int c in choosed){
					if(bonusStuff.Count>0){
						bonusStuff[bonusStuff.Count-1].transform.position = LastWorld.bonusPositions[c].position;
						bonusStuff[bonusStuff.Count-1].transform.rotation = LastWorld.bonusPositions[c].rotation;
						bonusStuff[bonusStuff.Count-1].transform.parent = LastWorld.bonusPositions[c];
						bonusStuff[bonusStuff.Count-1].transform.GetChild(2).SendMessage("UnPasive");
						bonusStuff.RemoveAt(bonusStuff.Count-1);  
					}else{
						(Instantiate(bonus[0],LastWorld.bonusPositions[c].position,LastWorld.bonusPositions[c].rotation) as GameObject).transform.parent = LastWorld.bonusPositions[c];
					}
				}
				GameObject obj;
				Transform child;
				foreach(Transform trans in LastWorld.obsticlePositions){
					int obsticleIndex = RandomObsticle(LastWorld);
					obj = (Instantiate(obsticles[obsticleIndex].obsticle,trans.position,trans.rotation) as GameObject);
					obj.transform.parent = trans;
					child = obj.transform.GetChild(0).FindChild("drzaci");
					if(child!=null){
						for(int i=0;i<child.childCount;i++){
							child.GetChild(i).MeshFilter().mesh = drzacMesh;
						}
					}
					child = obj.transform.GetChild(0).FindChild("drzac2");
					if(child!=null){
						for(int i=0;i<child.childCount;i++){
							child.GetChild(i).MeshFilter().mesh = drzacMesh2;
						}
					}
				}
				
			}
			
			// Asks the engine to free assets nothing references, once per appended segment.
			Resources.UnloadUnusedAssets();
	}
	
	//Racunati za raycast lopte
	private GameObject RaycastFunct (Vector3 v)
    {
        Ray ray = GameObject.Find("Camera").camera.ScreenPointToRay( v + Vector3.forward*10);
        RaycastHit hit;
        // Only objects on layer 10 can be hit, within 500 units.
        int layerMask = 1 << 10;
		if ( Physics.Raycast(ray,out hit, 500f,layerMask) ) {
            return hit.transform.gameObject;
        }
		return null;
    }
	
	//Za animaciju buttona
	void AnimateButton(GameObject btn,int Onoff)
    {
		// The pause button is left alone because it has its own animation; others shrink to 80% on
		// press and return to their saved scale on release.
		if(btn.name != "buttonPause"){
	        if(Onoff==1){
				if(SoundManager.soundOn == true){
					clickAudio.Play();
				}
	            // Only one scale is saved, so the release restores whichever button was pressed
	            // last.
	            scaleSave = btn.transform.localScale;
	            btn.transform.localScale = scaleSave * 0.8f;
	            
	        }
	        else
	        {
	            btn.transform.localScale = scaleSave;
	
	        }
		}
    }
	
	/// <summary>
	/// Weighted pick: rolls a value in [0, total) for the segment's difficulty and returns the
	/// first obstacle whose running total passes it; e.g. weights 2, 3, 5 and roll 4.2 return index
	/// 1.
	/// </summary>
	int RandomObsticle(WorldSetScript svet){
		
		if(svet.tipSveta == TypeOfWorld.RegularWorldEasy){
			
		float roll = Random.Range(0f,totalObsProbabolityEasy);
		
		float newRoll =0f;
		int i=0;
		foreach(ObsticleToSpawn obs in obsticles){
			if(newRoll+obs.probabilityEasy>roll){
				return i;
			}else{
				newRoll +=obs.probabilityEasy;
				i++;
			}
		}
			
		}else if(svet.tipSveta == TypeOfWorld.RegularWorldMedium){
			float roll = Random.Range(0f,totalObsProbabolityMedium);
		
		float newRoll =0f;
		int i=0;
		foreach(ObsticleToSpawn obs in obsticles){
			if(newRoll+obs.probabilityMedium>roll){
				return i;
			}else{
				newRoll +=obs.probabilityMedium;
				i++;
			}
		}
			
		}else{
			float roll = Random.Range(0f,totalObsProbabolityHard);
		
		float newRoll =0f;
		int i=0;
		foreach(ObsticleToSpawn obs in obsticles){
			if(newRoll+obs.probabilityHard>roll){
				return i;
			}else{
				newRoll +=obs.probabilityHard;
				i++;
			}
		}
			
		} 
		
		// Reached only if no weight passes the roll, e.g. when all weights are zero; then any
		// obstacle is picked with equal chance.
		return UnityEngine.Random.Range(0,obsticles.Length);
		
		
		
		
	}
	//Rasporedjuje lvl svetove
	int RandomWorld(int lvl){
	
		// Both bounds are ints, so the roll is an integer from 0 up to the row sum minus one; e.g.
		// row {7,3,0} gives 0..9, where 0..6 picks easy and 7..9 medium.
		float roll = Random.Range(0,rasporedNivoa[lvl,0]+rasporedNivoa[lvl,1]+rasporedNivoa[lvl,2]);
		
		float newRol =0f;
		
	
		
		
		if(newRol+rasporedNivoa[lvl,0]>roll){
			// Lowering the picked weight makes later picks in this level less likely to repeat it,
			// much like drawing from a bag.
			rasporedNivoa[lvl,0]--;
			
			
			return 0;
		}else{
		
			
			if(newRol+rasporedNivoa[lvl,0]+rasporedNivoa[lvl,1]>roll){
				rasporedNivoa[lvl,1]--;
				
				
				return 1;
			}else{
				
				rasporedNivoa[lvl,2]--;
				
				return 2;
			}
		}  
		
	}
	
	
	/// <summary>
	/// Handshake flags shared by DoorOpen and the layer-14 trigger; whichever side arrives second
	/// opens the doors.
	/// </summary>
	private bool doorReached=false;
	private bool doorShouldOpen=false;
	private GameObject doorObject;
	private Vector3 novpoz;
	/// <summary>
	/// True from the end of StopPlayer until the tap that brings back the start button.
	/// </summary>
	private bool gameOverTap;


}
