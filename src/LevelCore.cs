/*
 * Runs one level. The instance stores itself in INSTANCE and gathers the HUD parts, cameras and
 * player car in Start. Static wrappers then let other scripts end, fail, pause or resume the
 * level, swap in a cargo-carrying car, and respawn at the last checkpoint. Static flags such as
 * PAUSE, HEALTH, HEALTH_ACTIVE, cargoIsConnected and the checkpoint pose are shared with other
 * classes and reset in Start. The end and fail screens exclude each other through levelEnd and
 * levelFailed. Health drains through damage and through a slow drain in FixedUpdate, and reaching
 * zero shows the fail screen.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class LevelCore : LevelSettings
	{
		private int live = 3;

		public static float HEALTH = 1f;

		public static float SPEED = 1f;

		public static bool HEALTH_AUTO_DESTROY = true;

		/// <summary>
		/// Set in Start. Every static wrapper dereferences it, so those wrappers work only after a
		/// LevelCore has started.
		/// </summary>
		public static LevelCore INSTANCE;

		public GameObject HUD;

		public GameObject player;

		private GameObject playerWithoutCargo;

		public GameObject playerPrefab;

		public Camera camera;

		public Camera conveyorCamera;

		private GameObject ghostObject;

		public GameObject metaObject;

		private MetaPoint meta;

		private SmoothFollow camType1;

		private ZoomCam camType2;

		private TopCamera camType3;

		private HUD_SteerWheel hudSteerWheel;

		private HUD_Accelerate hudAccelerate;

		private HUD_Brake hudBreake;

		private HUD_CamSwitch hudCam;

		private HUD_Gearbox hudGearbox;

		private HUD_EndLevel hudEndLevel;

		private HUD_Failed hudFailedLevel;

		private HUD_Pause hudPause;

		private HUD_SettingsMenu hudSettings;

		private HUD_Clock hudClock;

		private HUD_Live hudLive;

		private HUD_HealthBar hudHealth;

		public HUD fireHUD;

		private LevelClock clock;

		private SceneFadeInOut cameraFade;

		/// <summary>
		/// Becomes true when ChangePlayer swaps in the cargo car. DelayResetPosition reads it to
		/// choose between a fresh prefab and playerWithoutCargo.
		/// </summary>
		private static bool cargoIsConnected = false;

		/// <summary>
		/// Records why the level failed: 0 means health was lost to damage, and 2 means health
		/// drained over time.
		/// </summary>
		public static int FAIL_TYPE = 0;

		public static bool HEALTH_ACTIVE = false;

		private bool levelEnd = false;

		public AudioSource idleSound;

		private bool levelFailed = false;

		public static bool PAUSE = false;

		/// <summary>
		/// Lets StartClock act only once per level; Start clears it.
		/// </summary>
		private static bool CLOCK_ACTIVE = false;

		/// <summary>
		/// Respawn pose used by DelayResetPosition. SetCheckPoint sets it; otherwise Start copies
		/// the car's start pose into it.
		/// </summary>
		private static Vector3 CHECKPOINT_POSITION;

		private static Vector3 CHECKPOINT_ROTATION;

		private void Start()
		{
			LevelCore.INSTANCE = this;
			Car.GEAR_ID = 1;
			LevelCore.HEALTH = 1f;
			LevelCore.HEALTH_ACTIVE = false;
			LevelCore.cargoIsConnected = false;
			// Zeroing here means the check further down always copies the car's start pose when a
			// Car exists, so a checkpoint from an earlier level never carries over.
			LevelCore.CHECKPOINT_POSITION = new Vector3(0f, 0f, 0f);
			LevelCore.CHECKPOINT_ROTATION = new Vector3(0f, 0f, 0f);
			if (SoundClass.INSTANCE)
			{
				SoundClass.INSTANCE.SetActiveObject(this.player);
			}

			// In the editor with no level chosen, derives the level index from the scene index
			// minus two.
			if (Application.isEditor && CoreSettings.GetActiveLevel() == -1)
			{
				CoreSettings.SetActiveLevel(Application.loadedLevel - 2);
			}

			if (GameObject.Find("Conveyor/ConveyorCamera"))
			{
				this.conveyorCamera = GameObject.Find("Conveyor/ConveyorCamera").GetComponent<Camera>();
			}

			this.camType1 = this.camera.GetComponent<SmoothFollow>();
			this.camType2 = this.camera.GetComponent<ZoomCam>();
			this.camType3 = this.camera.GetComponent<TopCamera>();
			CoreSettings.init();
			LevelCore.CLOCK_ACTIVE = false;
			GameSettings.LANDMINE_EXPLODE = false;
			GameSettings.INJURED_GRUNTS = false;
			Time.timeScale = 1f;
			SoundClass.StartEngine();
			// Remembers the original car so a respawn can return to it after a cargo swap.
			this.playerWithoutCargo = this.player;
			Car carScript = (Car) this.player.GetComponentInChildren(typeof(Car));
			if (LevelCore.CHECKPOINT_POSITION == Vector3.zero && carScript)
			{
				LevelCore.CHECKPOINT_POSITION = carScript.startPosition;
				LevelCore.CHECKPOINT_ROTATION = carScript.startRotation;
			}

			// Added to the parent object, so LevelCore needs a parent transform.
			this.cameraFade = this.gameObject.transform.parent.gameObject.AddComponent<SceneFadeInOut>();
			Object.Destroy(this.gameObject.GetComponent<HUDFPS>());
			if (this.metaObject)
			{
				this.meta = (MetaPoint) this.metaObject.GetComponent("MetaPoint");
			}

			this.hudSteerWheel = this.HUD.GetComponentInChildren<HUD_SteerWheel>();
			this.hudAccelerate = this.HUD.GetComponentInChildren<HUD_Accelerate>();
			this.hudBreake = this.HUD.GetComponentInChildren<HUD_Brake>();
			this.hudCam = this.HUD.GetComponentInChildren<HUD_CamSwitch>();
			this.hudGearbox = this.HUD.GetComponentInChildren<HUD_Gearbox>();
			this.hudEndLevel = (HUD_EndLevel) this.HUD.GetComponent("HUD_EndLevel");
			this.hudFailedLevel = (HUD_Failed) this.HUD.GetComponent("HUD_Failed");
			this.hudPause = (HUD_Pause) this.HUD.GetComponent("HUD_Pause");
			this.hudSettings = (HUD_SettingsMenu) this.HUD.GetComponent("HUD_SettingsMenu");
			this.hudClock = (HUD_Clock) this.HUD.GetComponent("HUD_Clock");
			this.hudHealth = (HUD_HealthBar) this.HUD.GetComponent("HUD_HealthBar");
			this.hudLive = this.HUD.AddComponent<HUD_Live>();
			this.clock = this.gameObject.AddComponent<LevelClock>();
			// The level starts paused, and StartClock releases it.
			this.clock.pause = true;
			LevelCore.PAUSE = true;
			// Syncs Car.GEAR_ID with the gearbox HUD, replacing the 1 set at the top of Start.
			LevelCore.SetGear(this.hudGearbox.getGear());
		}

		private IEnumerator EndTimeTest()
		{
			yield return new WaitForSeconds(1.5f);
			LevelCore.ShowEndLevel();
		}

		private void Update()
		{
		}

		private void FixedUpdate()
		{
			LevelCore.ChangeHealtClock();
		}

		public static void ShowEndLevel()
		{
			LevelCore.INSTANCE.ShowEndScreen();
		}

		public static void ShowEndLevelForSeconds(float delay)
		{
			LevelCore.INSTANCE.StartCoroutine(LevelCore.INSTANCE.ShowEndScreenForSeconds(delay));
		}

		public static void ShowFailedLevel(Vector3 collisionPoint)
		{
			LevelCore.INSTANCE.ShowFailedScreen(collisionPoint);
		}

		public static void ShowPause()
		{
			if (!LevelCore.INSTANCE.hudPause.visible)
			{
				LevelCore.INSTANCE.ShowPauseScreen();
			}
			else
			{
				LevelCore.INSTANCE.HidePauseScreen();
			}
		}

		public static void Pause()
		{
			LevelCore.INSTANCE.PauseLevel();
		}

		public static void Return()
		{
			LevelCore.INSTANCE.ReturnLevel();
		}

		public static void HidePause()
		{
			LevelCore.INSTANCE.ReturnLevel();
		}

		private IEnumerator ShowEndScreenForSeconds(float delay)
		{
			yield return new WaitForSeconds(delay);
			this.ShowEndScreen();
		}

		/// <summary>
		/// Does nothing if the level has already failed or ended. Otherwise it pauses, hides the
		/// driving HUD, shows the end HUD and logs an analytics event with the rounded level time.
		/// </summary>
		private void ShowEndScreen()
		{
			if (this.levelFailed)
			{
				return;
			}

			if (this.levelEnd)
			{
				return;
			}

			this.PauseLevel();
			this.levelEnd = true;
			this.hudSteerWheel.visible = false;
			this.hudAccelerate.visible = false;
			this.hudBreake.visible = false;
			this.hudCam.visible = false;
			this.hudGearbox.visible = false;
			this.hudClock.visible = false;
			this.hudLive.visible = false;
			this.hudSettings.visible = false;
			this.hudHealth.visible = false;
			if (this.fireHUD)
			{
				this.fireHUD.HideControllers();
			}

			this.hudEndLevel.Show();
			SoundClass.StopEngine();
			SoundClass.StopCarSiren();
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level Complete " + CoreSettings.GetActiveLevel() + ": ", LevelClock.GetTime());
		}

		public static bool IsScreenDisplay()
		{
			if (LevelCore.INSTANCE.levelEnd)
			{
				return true;
			}

			if (LevelCore.INSTANCE.levelFailed)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Has the same guards as ShowEndScreen. Setting levelFailed first makes repeat hits do
		/// nothing. The failed HUD appears only after DelayShowFailedScreen's wait.
		/// </summary>
		private void ShowFailedScreen(Vector3 collisionPoint)
		{
			if (this.levelFailed)
			{
				return;
			}

			if (this.levelEnd)
			{
				return;
			}

			this.levelFailed = true;
			if (!GameSettings.INJURED_GRUNTS)
			{
				SoundClass.PlayCrash();
			}

			this.hudSteerWheel.visible = false;
			this.hudAccelerate.visible = false;
			this.hudBreake.visible = false;
			this.hudCam.visible = false;
			this.hudGearbox.visible = false;
			this.hudClock.visible = false;
			this.hudLive.visible = false;
			this.hudSettings.visible = false;
			this.hudHealth.visible = false;
			if (this.fireHUD)
			{
				this.fireHUD.HideControllers();
			}

			Pause();
			SoundClass.StopEngine();
			SoundClass.StopCarSiren();
			this.StartCoroutine(this.DelayShowFailedScreen());
		}

		private IEnumerator DelayShowFailedScreen()
		{
			// In the landmine plus medical-car case PauseLevel skipped the car, so the car is
			// paused here after 2 s instead of the usual 1.5 s.
			if (GameSettings.LANDMINE_EXPLODE && GameSettings.MEDICAL_CAR)
			{
				yield return new WaitForSeconds(2f);
				Car carScript = GameObject.Find("Car").GetComponent<Car>();
				carScript.Pause();
			}
			else
			{
				yield return new WaitForSeconds(1.5f);
			}

			this.hudFailedLevel.Show();
		}

		/// <summary>
		/// Undoes the fail screen and resumes through Return. It does not clear levelFailed;
		/// DelayResetPosition does that.
		/// </summary>
		private void HideFailedScreen()
		{
			this.hudFailedLevel.Hide();
			this.hudSteerWheel.visible = true;
			this.hudAccelerate.visible = true;
			this.hudBreake.visible = true;
			this.hudCam.visible = true;
			this.hudGearbox.visible = true;
			this.hudClock.visible = true;
			this.hudLive.visible = true;
			this.hudHealth.visible = true;
			Return();
		}

		private void ShowPauseScreen()
		{
			this.hudSteerWheel.visible = false;
			this.hudAccelerate.visible = false;
			this.hudBreake.visible = false;
			this.hudCam.visible = false;
			this.hudGearbox.visible = false;
			this.hudClock.visible = false;
			this.hudLive.visible = false;
			this.hudHealth.visible = false;
			this.hudPause.Show();
			Pause();
			if (this.fireHUD)
			{
				this.fireHUD.HideControllers();
			}
		}

		private void HidePauseScreen()
		{
			this.hudSteerWheel.visible = true;
			this.hudAccelerate.visible = true;
			this.hudBreake.visible = true;
			this.hudCam.visible = true;
			this.hudGearbox.visible = true;
			this.hudClock.visible = true;
			this.hudLive.visible = true;
			HUD_HealthBar.Show();
			this.hudPause.Hide();
			Return();
			if (this.fireHUD)
			{
				this.fireHUD.ResumeControllers();
			}
		}

		/// <summary>
		/// Finds the car by the object name "Car" on each call, so an object with that name and a
		/// Car component must exist.
		/// </summary>
		private void PauseLevel()
		{
			this.clock.pause = true;
			LevelCore.PAUSE = true;
			if (!(GameSettings.LANDMINE_EXPLODE && GameSettings.MEDICAL_CAR))
			{
				Car car = GameObject.Find("Car").GetComponent<Car>();
				car.Pause();
			}

			LevelCore.StopAudio();
		}

		private void ReturnLevel()
		{
			// The clock resumes only while the rounded time is above zero. For example, a
			// countdown at 0.004 reads as 0 and stays stopped, while PAUSE, the car and the audio
			// resume regardless.
			if (LevelClock.GetTime() > 0)
			{
				this.clock.pause = false;
			}

			LevelCore.PAUSE = false;
			Car car = GameObject.Find("Car").GetComponent<Car>();
			car.Resume();
			LevelCore.ResumeAudio();
		}

		private void PauseCargo()
		{
			Cargo[] cargos = (Cargo[]) Object.FindObjectsOfType(typeof(Cargo));
			for (int i = 0; i < cargos.Length; i++)
			{
				Cargo cargo = cargos[i];
				cargo.Pause();
			}
		}

		private void ResumeCargo()
		{
			Cargo[] cargos = (Cargo[]) Object.FindObjectsOfType(typeof(Cargo));
			for (int i = 0; i < cargos.Length; i++)
			{
				Cargo cargo = cargos[i];
				cargo.Resume();
			}
		}

		private void PauseWagon()
		{
			Wagon[] wagons = (Wagon[]) Object.FindObjectsOfType(typeof(Wagon));
			for (int i = 0; i < wagons.Length; i++)
			{
				Wagon wagon = wagons[i];
				wagon.Pause();
			}
		}

		private void ResumeWagon()
		{
			Wagon[] wagons = (Wagon[]) Object.FindObjectsOfType(typeof(Wagon));
			for (int i = 0; i < wagons.Length; i++)
			{
				Wagon wagon = wagons[i];
				wagon.Resume();
			}
		}

		/// <summary>
		/// Acts only on the first call per level; later calls return even if the clock has been
		/// paused since.
		/// </summary>
		public static void StartClock()
		{
			if (LevelCore.CLOCK_ACTIVE)
			{
				return;
			}

			LevelCore.CLOCK_ACTIVE = true;
			LevelCore.INSTANCE.clock.pause = false;
			LevelCore.PAUSE = false;
		}

		/// <summary>
		/// Puts a new instance of playerPrefab at the ghost's pose. The old car is disabled, moved
		/// to y -50 and made kinematic rather than destroyed. The ghost is stored so a respawn can
		/// enable it again.
		/// </summary>
		public static void ChangePlayer(GameObject ghost)
		{
			LevelCore.INSTANCE.ghostObject = ghost;
			GameObject newPlayer = (GameObject) Object.Instantiate(LevelCore.INSTANCE.playerPrefab, ghost.transform.position, ghost.transform.rotation);
			Car carScript = (Car) LevelCore.INSTANCE.player.GetComponentInChildren(typeof(Car));
			carScript.enabled = false;
			carScript.transform.position = new Vector3(0f, -50f, 0f);
			LevelCore.INSTANCE.player.GetComponentInChildren<Rigidbody>().isKinematic = true;
			carScript = (Car) newPlayer.GetComponentInChildren(typeof(Car));
			carScript.enabled = true;
			LevelCore.INSTANCE.player = newPlayer;
			LevelCore.INSTANCE.ChangeMetaCar(LevelCore.INSTANCE.player);
			LevelCore.INSTANCE.ChangeCameraTarget(LevelCore.INSTANCE.player);
			SoundClass.PlayConnect();
			LevelCore.cargoIsConnected = true;
		}

		/// <summary>
		/// Aims all three camera scripts at the child named "PlayerCar" if there is one, or else at
		/// the object itself.
		/// </summary>
		private void ChangeCameraTarget(GameObject gameObject)
		{
			GameObject activePlayer = LevelCore.getChildGameObject(gameObject, "PlayerCar");
			if (activePlayer)
			{
				this.camType1.target = activePlayer.transform;
				this.camType2.target = activePlayer.transform;
				this.camType3.target = activePlayer.transform;
			}
			else
			{
				this.camType1.target = gameObject.transform;
				this.camType2.target = gameObject.transform;
				this.camType3.target = gameObject.transform;
			}
		}

		private void ChangeMetaCar(GameObject gameObject)
		{
			GameObject activePlayer = LevelCore.getChildGameObject(gameObject, "PlayerCar");
			if (!activePlayer)
			{
				activePlayer = gameObject;
			}

			if (this.meta)
			{
				this.meta.car = activePlayer;
			}
		}

		/// <summary>
		/// Returns the first transform in GetComponentsInChildren order, root included, whose
		/// object has the given name, or null if none has it.
		/// </summary>
		public static GameObject getChildGameObject(GameObject fromGameObject, string withName)
		{
			Component[] ts = fromGameObject.GetComponentsInChildren(typeof(Transform));
			foreach (Transform t in ts)
			{
				if (t.gameObject.name == withName)
				{
					return t.gameObject;
				}
			}

			return null;
		}

		public static void SetGear(int id)
		{
			Car.GEAR_ID = id;
		}

		public static void SetCheckPoint(Vector3 position, Vector3 rotation)
		{
			LevelCore.CHECKPOINT_POSITION = position;
			LevelCore.CHECKPOINT_ROTATION = rotation;
		}

		/// <summary>
		/// Respawns after a failure. It waits 0.5 s and clears levelFailed. If cargo is connected
		/// but the checkpoint is still the original start position, it destroys the cargo car,
		/// re-enables the ghost and clears the flag. With cargo still connected, a fresh prefab
		/// instance replaces the car; otherwise playerWithoutCargo is placed at the checkpoint at y
		/// -0.6 with physics re-enabled.
		/// </summary>
		private IEnumerator DelayResetPosition()
		{
			yield return new WaitForSeconds(0.5f);
			this.levelFailed = false;
			if (LevelCore.cargoIsConnected && LevelCore.CHECKPOINT_POSITION == this.playerWithoutCargo.GetComponent<Car>().startPosition)
			{
				LevelCore.cargoIsConnected = false;
				Object.Destroy(LevelCore.INSTANCE.player);
				if (this.ghostObject)
				{
					this.ghostObject.SetActive(true);
				}
			}

			GameObject newPlayer;
			if (LevelCore.cargoIsConnected)
			{
				Object.Destroy(LevelCore.INSTANCE.player);
				newPlayer = Object.Instantiate<GameObject>(LevelCore.INSTANCE.playerPrefab);
			}
			else
			{
				newPlayer = this.playerWithoutCargo;
				newPlayer.transform.position = new Vector3(LevelCore.CHECKPOINT_POSITION.x, -0.6f, LevelCore.CHECKPOINT_POSITION.z);
				newPlayer.GetComponentInChildren<Rigidbody>().isKinematic = false;
			}

			Car carScript = (Car) newPlayer.GetComponentInChildren(typeof(Car));
			carScript.enabled = true;
			LevelCore.INSTANCE.player = newPlayer;
			LevelCore.INSTANCE.ChangeMetaCar(LevelCore.INSTANCE.player);
			LevelCore.INSTANCE.ChangeCameraTarget(LevelCore.INSTANCE.player);
			carScript = (Car) this.player.GetComponentInChildren(typeof(Car));
			// Applies the checkpoint x, z and rotation but keeps the car's current height.
			this.player.transform.position = new Vector3(LevelCore.CHECKPOINT_POSITION.x, this.player.transform.position.y, LevelCore.CHECKPOINT_POSITION.z);
			this.player.transform.localEulerAngles = LevelCore.CHECKPOINT_ROTATION;
			this.camType1.FastShow();
			this.camType2.FastShow();
			this.camType3.FastShow();
			carScript = (Car) this.player.GetComponentInChildren(typeof(Car));
			carScript.Resume();
			carScript.resetRingbody();
			Conveyor.Reset();
		}

		public static int getLive()
		{
			return LevelCore.INSTANCE.live;
		}

		public static void ActiveConveyorCamera()
		{
			LevelCore.INSTANCE.camera.enabled = false;
			LevelCore.INSTANCE.conveyorCamera.enabled = true;
		}

		public static void ActiveTruckCamera()
		{
			LevelCore.INSTANCE.camera.enabled = true;
			LevelCore.INSTANCE.conveyorCamera.enabled = false;
		}

		public static void OpenCloseTop()
		{
			Car carScript = (Car) LevelCore.INSTANCE.player.GetComponentInChildren(typeof(Car));
			carScript.OpenCloseTop();
		}

		/// <summary>
		/// Damage of 5 or less does nothing. Above that, health drops by damage/150 while above
		/// 0.5, otherwise by damage/300. For example, damage 30 costs 0.2 at full health and 0.1
		/// once at half or below. Health is then clamped at 0 and fail type 0 is set.
		/// </summary>
		public static void ChangeHealt(float demage)
		{
			if (!LevelCore.HEALTH_ACTIVE)
			{
				return;
			}

			if (LevelCore.HEALTH <= 0f)
			{
				return;
			}

			if (demage > 5)
			{
				if (LevelCore.HEALTH > 0.5f)
				{
					LevelCore.HEALTH -= demage / 50f / 3f;
				}
				else
				{
					LevelCore.HEALTH -= demage / 100f / 3f;
				}
			}

			Debug.Log("demage " + demage + "  " + LevelCore.HEALTH);
			if (LevelCore.HEALTH <= 0)
			{
				LevelCore.HEALTH = 0f;
				LevelCore.FAIL_TYPE = 0;
				LevelCore.INSTANCE.ShowFailedScreen(Vector3.zero);
			}
		}

		public static void ChangeHealtClock()
		{
			// Drains 0.0001 per physics step while health is active, auto-destroy is on and the
			// clock runs. At a 0.02 s fixed step that is 0.005 per second, so full health lasts
			// 200 s.
			if (LevelCore.HEALTH <= 0f || LevelCore.HEALTH > 1f || !LevelCore.HEALTH_ACTIVE || !LevelCore.HEALTH_AUTO_DESTROY)
			{
				return;
			}

			if (LevelCore.INSTANCE.clock.pause)
			{
				return;
			}

			LevelCore.HEALTH -= 0.0001f;
			if (LevelCore.HEALTH <= 0f)
			{
				LevelCore.HEALTH = 0f;
				LevelCore.FAIL_TYPE = 2;
				LevelCore.INSTANCE.ShowFailedScreen(Vector3.zero);
			}
		}

		private static void StopAudio()
		{
			LevelCore.INSTANCE.idleSound.enabled = false;
			SoundClass.StopCarSiren();
		}

		/// <summary>
		/// Restarts the siren only if the stored "sirenEnabled" preference is true, and it counts
		/// as true when never set.
		/// </summary>
		private static void ResumeAudio()
		{
			if (PlayerPrefsX.GetBool("sirenEnabled", true))
			{
				SoundClass.StartCarSiren();
			}

			LevelCore.INSTANCE.idleSound.enabled = true;
		}

		public static void PauseClock()
		{
			LevelCore.INSTANCE.clock.pause = true;
		}

		public static void ReturnClock()
		{
			LevelCore.INSTANCE.clock.pause = false;
		}
	}
