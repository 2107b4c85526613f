/*
 * Drives the player during play. Each physics step turns touches into a rotation speed, which it
 * writes to the parent's RotateObject; that component turns the parent and carries the player
 * around. A touch on the left half brakes, the right half accelerates, and with no touch the speed
 * settles back to normal. Brake marks, boost particles, a brake light and sounds follow these
 * changes. Triggers count laps at the start line and end the run on an enemy, and the result scene
 * loads one second after the game ends.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	private Transform			_Transform;
	private ParticleSystem		_ParticleDie;
	private GameObject			_PointLightBrake;
	private GameObject			_BrakeMark;
	/// <summary>
	/// Half the sideways gap between the two brake marks, measured along the parent's local x axis.
	/// </summary>
	public float				_BrakeMarkDeltaX;
	/// <summary>
	/// Starts false, so braking is silent until acceleration has once reached 80% of top speed;
	/// each brake sound clears it again.
	/// </summary>
	private bool				_BrakeSoundEnable;

	public ParticleSystem 	_ParticleAcc;
	/// <summary>
	/// Counts physics steps from 0 to 5; boost particles spawn only at 0, so at most once every six
	/// steps.
	/// </summary>
	private int				_ParticleGenCount;

	/// <summary>
	/// Speed steps apply per physics step. A held touch uses twice _Acc or _Dec, letting go uses
	/// them once, and speed stays between _SpeedMin and _SpeedMax.
	/// </summary>
	private float 			_Acc					= 0.02f;
	private float			_Dec					= 0.03f;
	private float			_SpeedMax				= 2.5f;
	private float			_SpeedMin				= 0.4f;
	private float			_SpeedNormal			= 1f;
	/// <summary>
	/// Starts true so the first acceleration plays its sound; braking or releasing the screen
	/// re-arms it.
	/// </summary>
	private bool			_SpeedSoundEnable		= true;

	
	/// <summary>
	/// Finds the brake light child by name and keeps it off until braking; if that child is
	/// missing, the .gameObject call throws.
	/// </summary>
	void Start () {
		_Transform			= transform;
		_ParticleDie		= GameScene._Instance._ParticlePlayerDie;
		_BrakeMark			= Resources.Load("BrakeMark") as GameObject;
		_PointLightBrake	= _Transform.Find("BrakeLight").gameObject;
		_PointLightBrake.SetActive(false);
	}
	
	void Update () {
		// The tap that starts the game is read here, as a frame may run no physics step.
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began && !GameScene._Instance._IsGameStart){
				GameScene._Instance.GameStart();
				Debug.Log("GameStart");
			}
		}
	}

	/// <summary>
	/// Runs per physics step, so speed changes follow fixed steps rather than frame rate; after
	/// game over nothing changes, the particle counter included.
	/// </summary>
	void FixedUpdate(){
		if(GameScene._Instance._IsGameOver){
			return;
		}

		if(GameScene._Instance._IsGameStart){
			if( Input.touchCount > 0){
				if(Input.touchCount > 1){ //两个手指
					// With two fingers, braking wins if either finger is on the left half;
					// accelerating needs both on the right.
					if(Input.GetTouch(0).position.x < Screen.width/2 || Input.GetTouch(1).position.x < Screen.width/2){
						if(!_SpeedSoundEnable){ _SpeedSoundEnable = true; }
						// Each braking step takes 0.06 off the speed, clamped to 0.4–2.5; from 2.5
						// it takes 35 steps to reach the minimum.
						transform.parent.GetComponent<RotateObject>()._RotateSpeed = Mathf.Clamp(transform.parent.GetComponent<RotateObject>()._RotateSpeed - _Dec*2, _SpeedMin, _SpeedMax);
						// Marks are laid only while speed is at least (0.4+2.5)/2.5 = 1.16, so
						// slow braking leaves none.
						if(transform.parent.GetComponent<RotateObject>()._RotateSpeed >= (_SpeedMin+_SpeedMax) / 2.5f){
							// The marks sit at the player's local position shifted by plus and
							// minus _BrakeMarkDeltaX, converted to world space and turned like the
							// parent.
							Instantiate(_BrakeMark, _Transform.parent.TransformPoint(_Transform.localPosition + new Vector3(_BrakeMarkDeltaX, 0, 0)), _Transform.parent.rotation);
							Instantiate(_BrakeMark, _Transform.parent.TransformPoint(_Transform.localPosition - new Vector3(_BrakeMarkDeltaX, 0, 0)), _Transform.parent.rotation);
							
						}
						_PointLightBrake.SetActive(true);
						if(_BrakeSoundEnable){
							_BrakeSoundEnable = false;
							AudioController.Instance.playSFXBrake();
						}
					}
					else {
						if(_ParticleGenCount == 0){
							Instantiate(_ParticleAcc, new Vector3(_Transform.position.x, 0.1f, _Transform.position.z), Quaternion.identity);
						}
						// Each accelerating step adds 0.04, clamped to 0.4–2.5; from 1.0 it takes
						// 38 steps to reach 2.5.
						transform.parent.GetComponent<RotateObject>()._RotateSpeed = Mathf.Clamp(transform.parent.GetComponent<RotateObject>()._RotateSpeed + _Acc*2, _SpeedMin, _SpeedMax);
						// At 2.0 or more (80% of 2.5) the next braking will play its sound.
						if(transform.parent.GetComponent<RotateObject>()._RotateSpeed >= _SpeedMax*0.8f){
							_BrakeSoundEnable = true;
						}
						if(_SpeedSoundEnable){
							_SpeedSoundEnable = false;
							AudioController.Instance.playSFXSpeed();
						}
						_PointLightBrake.SetActive(false);
					}	
				}
				else{
					// One finger uses the same brake and boost logic, chosen by which half of the
					// screen it touches.
					if(Input.GetTouch(0).position.x < Screen.width/2){
						if(!_SpeedSoundEnable){ _SpeedSoundEnable = true; }
						transform.parent.GetComponent<RotateObject>()._RotateSpeed = Mathf.Clamp(transform.parent.GetComponent<RotateObject>()._RotateSpeed - _Dec*2, _SpeedMin, _SpeedMax);
						if(transform.parent.GetComponent<RotateObject>()._RotateSpeed >= (_SpeedMin+_SpeedMax) / 2.5f){
							Instantiate(_BrakeMark, _Transform.parent.TransformPoint(_Transform.localPosition + new Vector3(_BrakeMarkDeltaX, 0, 0)), _Transform.parent.rotation);
							Instantiate(_BrakeMark, _Transform.parent.TransformPoint(_Transform.localPosition - new Vector3(_BrakeMarkDeltaX, 0, 0)), _Transform.parent.rotation);

						}
						_PointLightBrake.SetActive(true);
						if(_BrakeSoundEnable){
							_BrakeSoundEnable = false;
							AudioController.Instance.playSFXBrake();
						}
					}
					else {
						if(_ParticleGenCount == 0){
							Instantiate(_ParticleAcc, new Vector3(_Transform.position.x, 0.1f, _Transform.position.z), Quaternion.identity);
						}
						transform.parent.GetComponent<RotateObject>()._RotateSpeed = Mathf.Clamp(transform.parent.GetComponent<RotateObject>()._RotateSpeed + _Acc*2, _SpeedMin, _SpeedMax);
						if(transform.parent.GetComponent<RotateObject>()._RotateSpeed >= _SpeedMax*0.8f){
							_BrakeSoundEnable = true;
						}
						if(_SpeedSoundEnable){
							_SpeedSoundEnable = false;
							AudioController.Instance.playSFXSpeed();
						}
						_PointLightBrake.SetActive(false);
					}
				}
			}
			else {
				// With no touch the speed drifts to 1. Above 1, each step takes 0.03 and the clamp
				// stops it at 1, so 1.02 becomes 1.0. At or below 1, each step adds 0.02, clamped
				// to 1.
				if(!_SpeedSoundEnable){ _SpeedSoundEnable = true; }
				if(transform.parent.GetComponent<RotateObject>()._RotateSpeed > _SpeedNormal){
					transform.parent.GetComponent<RotateObject>()._RotateSpeed = Mathf.Clamp(transform.parent.GetComponent<RotateObject>()._RotateSpeed - _Dec, _SpeedNormal, _SpeedMax);
				}
				else {
					transform.parent.GetComponent<RotateObject>()._RotateSpeed = Mathf.Clamp(transform.parent.GetComponent<RotateObject>()._RotateSpeed + _Acc, _SpeedMin, _SpeedNormal);
				}
				
				_PointLightBrake.SetActive(false);
			}
		}
		// Advances every step until game over, even before the start.
		_ParticleGenCount = (_ParticleGenCount+1) %6;
	}


	/// <summary>
	/// A solid hit on an enemy also ends the game and loads the result one second later.
	/// </summary>
	void OnCollisionEnter(Collision collisionInfo){
		if(collisionInfo.gameObject.tag == "Water"){
			
		}
		else if(collisionInfo.gameObject.tag == "Enemy"){
			GameScene._Instance._IsGameOver = true;
			Invoke("GameOver_Player", 1f);
		}
	}

	void OnTriggerEnter(Collider colliderInfo){
		// Keeps an enemy trigger after the game has ended from scheduling a second result load.
		if(GameScene._Instance._IsGameOver){
			return;
		}

		// Each pass over the start line adds score and gold and restarts the gold pop-up tweens
		// from their first frame.
		if(colliderInfo.gameObject.tag == "StartLine" ){
			GameScene._Instance.addScore();
			GameScene._Instance.addGold();
			GameScene._Instance._SpriteAddGold.GetComponent<TweenColor>().ResetToBeginning();
			GameScene._Instance._SpriteAddGold.GetComponent<TweenColor>().Play();
			GameScene._Instance._SpriteAddGold.GetComponent<TweenPosition>().ResetToBeginning();
			GameScene._Instance._SpriteAddGold.GetComponent<TweenPosition>().Play();
			// Targets are indexed from 0 while _CurLevel starts at 1, so level 1 reads entry 0.
			if(GameScene._Instance._Score > DataInGame.Instance._LevelTargetScore[DataInGame.Instance._CurLevel-1]){
				AudioController.Instance.playSFXSuccessSuper();
			}
			else{
				AudioController.Instance.playSFXSuccess();
			}
			// The win effect plays only on the lap where the score equals the target exactly, not
			// on later laps above it.
			if(GameScene._Instance._Score == DataInGame.Instance._LevelTargetScore[DataInGame.Instance._CurLevel-1]){
				GameScene._Instance._SpriteWin.GetComponent<TweenScale>().ResetToBeginning();
				GameScene._Instance._SpriteWin.GetComponent<TweenScale>().Play();
				AudioController.Instance.playSFXCompleteMission();
			}
		}
		
		if(colliderInfo.gameObject.tag == "Enemy" ){
			_Transform.GetComponent<Animator>().enabled = true;
			// Direction 1 picks the crash animation; any other value picks the counter-direction
			// one.
			if(transform.parent.GetComponent<RotateObject>()._RotateDirection == 1){
				_Transform.GetComponent<Animator>().SetBool("PlayerCrash", true);
			}
			else{
				_Transform.GetComponent<Animator>().SetBool("PlayerCrashAnti", true);
			}
			Instantiate(_ParticleDie, new Vector3(_Transform.position.x, _Transform.position.y, _Transform.position.z), Quaternion.identity);
			_Transform.Find("Point light").gameObject.SetActive(false);
			GameScene._Instance._IsGameOver = true;
			GameScene._Instance.GetComponent<CameraEffect>().startShake(8,0.04f);
			Handheld.Vibrate();
			AudioController.Instance.playSFXDie();
			Invoke("GameOver_Player", 1f);
		}
	}


	/// <summary>
	/// Copies the score into DataInGame so the result scene, which reads it there, still has it
	/// after the scene change.
	/// </summary>
	void GameOver_Player(){
		DataInGame.Instance._Score = GameScene._Instance._Score;
		Application.LoadLevel("UIResult");
	}
}
