/*
 * Drives the player each frame: switching between a single-shot and a full-auto weapon, firing and
 * reloading them, and moving and jumping on the ground. Update runs the weapon switch, then
 * fire/reload, then movement, so a right-click that cancels a reload takes effect before firing is
 * checked. Ammo counts, per-weapon interval timers and one shared reload timer live here. While
 * that reload timer is positive it blocks all firing, and when it runs out it refills only the
 * weapon active at that moment. Ground velocity builds up in mMoveVec and goes to MoveManager as a
 * per-frame displacement, while jumps hand a vector to GravityController.
 */
using UnityEngine;

public enum FIRE_TYPE
{
	SINGLE,
	RAPID,
}

//------------------------------------------------------------
public class PlayerController : MonoBehaviour
{
	//------------------------------------------------------------
	public GameObject CameraObject;
	public GameObject SingleWeaponObject;
	public GameObject FullAutoWeaponObject;

	//------------------------------------------------------------
	public int SingleMagazine = 5;
	public float SingleReloadTime = 1.0f;
	public float SingleInterval = 0.3f;

	public int FullAutoMagazine = 20;
	public float FullAutoReloadTime = 2.0f;
	public float FullAutoInterval = 0.1f;

	//------------------------------------------------------------
	public float MoveAcceleSpeedFront = 12;
	public float MoveAcceleSpeedSide = 10;
	public float MoveAcceleSpeedBack = 10;

	public float MoveLimitSpeedFront = 6;
	public float MoveLimitSpeedSide = 5;
	public float MoveLimitSpeedBack = 5;
	
	public float JumpPower = 10;

	public float MovingJumpRate = 1.0f;
	/// <summary>
	/// Speed lost per second along the current direction while grounded with no movement key held.
	/// </summary>
	public float MoveStopSpeed = 20.0f;

	//------------------------------------------------------------
	public bool StopFire = false; // fire off


	//------------------------------------------------------------
	GravityController	mGravity;
	MoveManager			mMoveManager;
	CharacterController mCharacterCtrl;
	WeaponController	mSingleWeaponCtrl;
	WeaponController	mFullAutoWeaponCtrl;
	//------------------------------------------------------------
	FIRE_TYPE mFireType = FIRE_TYPE.RAPID;
	/// <summary>
	/// Start overwrites these with the full magazine sizes.
	/// </summary>
	int mSingleAmmo = 1;
	int mFullAutoAmmo = 10;

	/// <summary>
	/// Seconds until each weapon may fire again; both count down every frame, even for the inactive
	/// weapon.
	/// </summary>
	float mSingleIntervalTimer = 0.0f;
	float mFullAutoIntervalTimer = 0.0f;

	/// <summary>
	/// One reload timer shared by both weapons, positive while a reload runs; mReloadTimeMax keeps
	/// the starting duration for the progress ratio.
	/// </summary>
	float mReloadTimer = 0.0f;
	float mReloadTimeMax = 0.0f;

	//------------------------------------------------------------
	Vector3 mMoveVec = Vector3.zero;

	//------------------------------------------------------------
	/* ジャンプ着地時にvelocityの即座に壁につっかかって上方向に加速しちゃう問題
	 * 当面の対策として着地判定を擬似的にスルー(着地スルーから直ぐに次の着地判定が来る)
	 */
	int mGroundSkipCounter = 0;

	//------------------------------------------------------------
	public int SingleAmmo 	{ get { return mSingleAmmo; 	} }
	public int FullAutoAmmo { get { return mFullAutoAmmo; 	} }
	public FIRE_TYPE FireType { get { return mFireType; 	} }

	//------------------------------------------------------------
	void Awake()
	{
		// Registered in Awake so other components can reach it from their Start or Update.
		Singleton.IPlayerController = this;

		mMoveManager		= GetComponent<MoveManager>();
		mCharacterCtrl 		= GetComponent<CharacterController>();
		mGravity 			= GetComponent<GravityController>();
		mSingleWeaponCtrl 	= SingleWeaponObject.GetComponent<WeaponController>();
		mFullAutoWeaponCtrl = FullAutoWeaponObject.GetComponent<WeaponController>();
	}
	//------------------------------------------------------------
	void Start () 
	{
		// Both weapons begin full, with the single-shot weapon selected.
		mSingleAmmo 	= SingleMagazine;
		mFullAutoAmmo 	= FullAutoMagazine;
		
		toSingle();

		mGravity.freeFall();
	}
	//------------------------------------------------------------
	void Update()
	{
		updateChangeWeapon();
		updateFireAndReload();
		updateMove();
	}
	//------------------------------------------------------------
	void updateChangeWeapon()
	{
		// 武器変更
		if(Input.GetMouseButtonDown(1))
		{
			// Cancelling here refills neither magazine, because the refill only happens when the
			// timer runs out below.
			mReloadTimer = 0.0f;
			Singleton.ReloadSlider.gameObject.SetActive(false);
			
			switch(mFireType)
			{
				case FIRE_TYPE.SINGLE: 	toFullAuto(); 	break;
				case FIRE_TYPE.RAPID: 	toSingle();  		break;
			}
		}
	}
	//------------------------------------------------------------
	void updateFireAndReload()
	{
		// 発射間隔
		mSingleIntervalTimer -= Time.deltaTime;
		if(mSingleIntervalTimer < 0.0f) mSingleIntervalTimer = 0.0f;

		mFullAutoIntervalTimer -= Time.deltaTime;
		if(mFullAutoIntervalTimer < 0.0f) mFullAutoIntervalTimer = 0.0f;


		// While a reload runs, neither clicks nor R are checked; only the countdown in the else
		// branch happens.
		if(mReloadTimer <= 0.0f)
		{
			if(StopFire == false)
			{
				// 射撃; 着弾
				switch(mFireType)
				{
					case FIRE_TYPE.SINGLE: // シングル
						// R starts a reload only when the magazine isn't full; for example, at 5
						// of 5 it is ignored.
						if((mSingleAmmo < SingleMagazine) && Input.GetKeyDown(KeyCode.R))
						{
							startReload(SingleReloadTime);
						}
						else if(Input.GetMouseButtonDown(0))
						{
							// A shot needs a fresh press, so holding the button fires once;
							// clicking with an empty magazine starts the reload instead.
							if(mSingleAmmo > 0)
							{
								mSingleIntervalTimer -= Time.deltaTime;
								if(mSingleIntervalTimer <= 0.0f)
								{
									mSingleWeaponCtrl.fire(CameraObject.transform);
									// The timer was clamped to zero, so adding the interval holds
									// the next shot back by about SingleInterval seconds.
									mSingleIntervalTimer += SingleInterval;

									--mSingleAmmo;
								}
							}
							else
							{
								// リロード開始
								startReload(SingleReloadTime);
							}
						}
						break;
					case FIRE_TYPE.RAPID: 	// ラピッド
						if((mFullAutoAmmo < FullAutoMagazine) && Input.GetKeyDown(KeyCode.R))
						{
							startReload(FullAutoReloadTime);
						}
						else if(Input.GetMouseButton(0)) // 押しっぱなし 
						{
							// GetMouseButton stays true while held, so with a 0.1 interval the
							// weapon fires about ten rounds a second and empties 20 rounds in
							// about two seconds.
							if(mFullAutoAmmo > 0)
							{	
								if(mFullAutoIntervalTimer <= 0.0f)
								{
									mFullAutoWeaponCtrl.fire(CameraObject.transform);
									mFullAutoIntervalTimer += FullAutoInterval;

									--mFullAutoAmmo;
								}
							}
							else
							{
								// リロード開始
								startReload(FullAutoReloadTime);
							}
						}
						break;
				}
			}
		}
		else
		{
			mReloadTimer -= Time.deltaTime;
			if(mReloadTimer <= 0.0f)
			{
				mReloadTimer = 0.0f;
				Singleton.ReloadSlider.gameObject.SetActive(false);

				// Only the weapon active when the timer expires is refilled.
				switch(mFireType)
				{
					case FIRE_TYPE.SINGLE: 	mSingleAmmo		= SingleMagazine; 			break;
					case FIRE_TYPE.RAPID:	mFullAutoAmmo 	= FullAutoMagazine;  	break;
				}
			}
			else
			{
				// Progress rises from 0 to 1; for example, a 2.0 s reload with 0.5 s left shows 1
				// - 0.25 = 0.75.
				Singleton.ReloadSlider.setSliderProgress(1.0f - (mReloadTimer / mReloadTimeMax));
			}
		}
	}
	//------------------------------------------------------------
	void updateMove()
	{
		if(mCharacterCtrl == null)
		{
			return;
		}

		//--------------------------------------------
		// 前方向
		if(CameraObject)
		{
			// The player faces the camera's heading flattened onto the horizontal plane, so
			// looking up or down doesn't tilt the body.
			Vector3 forward = CameraObject.transform.forward;
			forward.y = 0;
			forward = forward.normalized;
			transform.forward = forward;
		}
		

		//--------------------------------------------
		// 移動
		if((mGroundSkipCounter <= 0) && mCharacterCtrl.isGrounded)
		{
			mGravity.freeFall();

			Vector3 addVec = Vector3.zero;

			//--------------------------------------------
			bool action = false;
			// Each held key adds a direction based on the new facing; opposite keys cancel, so W+S
			// sums to zero.
			if(Input.GetKey(KeyCode.W))
			{
				addVec += transform.forward;
				action = true;
			}
			if(Input.GetKey(KeyCode.S))
			{
				addVec -= transform.forward;
				action = true;
			}
			if(Input.GetKey(KeyCode.A))
			{
				addVec -= transform.right;
				action = true;
			}
			if(Input.GetKey(KeyCode.D))
			{
				addVec += transform.right;
				action = true;
			}

			// Normalizing keeps diagonals as fast as straight moves; a zero sum is left as it is.
			if(action && (addVec.sqrMagnitude > Mathf.Epsilon))
			{
				addVec = addVec.normalized;
			}

			//--------------------------------------------
			if(action) // 何かしら操作されている
			{
				float maxSpeed = 0.0f;
				float acceleSpeed = 0.0f;

				// Rounding can push the dot product of unit vectors slightly past ±1, where Acos
				// would return NaN, so it is clamped first.
				float arccos = Vector3.Dot(transform.forward, addVec);
				if(arccos > 1.0f)
				{
					arccos = 1.0f;
				}
				else if(arccos < -1.0f)
				{
					arccos = -1.0f;
				}
				arccos = Mathf.Acos(arccos);
				
				// 0 to 90 degrees blends front to side and 90 to 180 blends side to back; W+D
				// gives 45 degrees and t = 0.5, so with the defaults the limit is 5.5 and the
				// acceleration 11.
				if(arccos <= (0.5f * Mathf.PI))
				{
					float t = Mathf.InverseLerp(0.0f, 0.5f * Mathf.PI, arccos);
					maxSpeed 	= Mathf.Lerp(MoveLimitSpeedFront, 	MoveLimitSpeedSide, 	t);
					acceleSpeed = Mathf.Lerp(MoveAcceleSpeedFront, 	MoveAcceleSpeedSide, 	t);
				}
				else
				{
					float t = Mathf.InverseLerp(0.5f * Mathf.PI, Mathf.PI, arccos);
					maxSpeed 	= Mathf.Lerp(MoveLimitSpeedSide, 	MoveLimitSpeedBack, 	t);
					acceleSpeed = Mathf.Lerp(MoveAcceleSpeedSide, 	MoveAcceleSpeedBack, 	t);
				}


				// With opposite keys the zero vector adds nothing, but the angle of 90 degrees
				// still caps the speed at the side limit.
				mMoveVec += (addVec * acceleSpeed * Time.deltaTime);

				// Rescaling caps the total speed, so steering at the cap turns the velocity
				// instead of raising it.
				if(mMoveVec.sqrMagnitude >= (maxSpeed * maxSpeed))
				{
					mMoveVec = mMoveVec.normalized * maxSpeed;
				}
			}
			else
			{
				// 減速
				float sqrMagnitude = mMoveVec.sqrMagnitude;
				if(sqrMagnitude > Mathf.Epsilon)
				{
					// For example, 20 per second over a 0.02 s frame removes 0.4; a speed at or
					// below that snaps to zero instead of reversing.
					float stopSpeedWithFrame = MoveStopSpeed * Time.deltaTime;
					if(sqrMagnitude > (stopSpeedWithFrame * stopSpeedWithFrame))
					{
						float magnitude = Mathf.Sqrt(sqrMagnitude);
						Vector3 stopAddVec = (mMoveVec / magnitude ) * stopSpeedWithFrame;
						mMoveVec -= stopAddVec;
					}
					else
					{
						mMoveVec = Vector3.zero;
					}
				}
			}

			// Velocity times frame time gives this frame's displacement.
			mMoveManager.addMove(mMoveVec * Time.deltaTime);
		}
		// Decrementing and clamping keep the counter at zero outside the single skipped frame.
		--mGroundSkipCounter;
		if(mGroundSkipCounter < 0)
		{
			mGroundSkipCounter = 0;
		}

		// ジャンプ
		if(Input.GetKeyDown(KeyCode.Space) && mCharacterCtrl.isGrounded)
		{
			// The vertical JumpPower is combined with the ground velocity; up 10 plus forward 6
			// has length about 11.66, which is passed as a unit direction and that length.
			Vector3 upVec = (Vector3.up * JumpPower);
			upVec += mMoveVec;

			float force = upVec.magnitude;
			mGravity.shootWorld(upVec/force, force);

			mGroundSkipCounter = 1;
		}
	}
	//------------------------------------------------------------
	void toSingle()
	{
		// Only one weapon object is active at a time, so the other weapon's model and its Update
		// stop.
		mFireType = FIRE_TYPE.SINGLE;
		SingleWeaponObject.SetActive(true);
		FullAutoWeaponObject.SetActive(false);
	}
	//------------------------------------------------------------
	void toFullAuto()
	{
		mFireType = FIRE_TYPE.RAPID;
		SingleWeaponObject.SetActive(false);
		FullAutoWeaponObject.SetActive(true);
	}
	//------------------------------------------------------------
	public void fullReload()
	{
		// Refills both magazines at once without touching the reload timer, so a reload already
		// running still ends normally.
		mSingleAmmo 	= SingleMagazine;
		mFullAutoAmmo 	= FullAutoMagazine;
	}
	//------------------------------------------------------------
	void startReload(float reloadTime)
	{
		// The slider is shown at zero, and updateFireAndReload advances it from there.
		mReloadTimer = reloadTime;
		mReloadTimeMax = reloadTime;
		Singleton.ReloadSlider.gameObject.SetActive(true);
		Singleton.ReloadSlider.setSliderProgress(0.0f);
	}
}
