/*
 * Carries out one weapon's shot: it spawns a bullet, shows a muzzle flash and plays a recoil-style
 * motion of the weapon model. Start records the model's resting local pose, Update applies
 * ShootMotion's current offsets to that pose every frame, and fire restarts the motion.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour 
{
	//------------------------------------------------------------
	public GameObject BulletPrefab;
	public Transform MuzzleTransform;
	public EZEffects.EffectMuzzleFlash MuzzleEffect;

	//------------------------------------------------------------
	public WeaponMotion ShootMotion = new WeaponMotion();
	private Vector3 mInitOffset = Vector3.zero;
	private Quaternion mInitRotation = Quaternion.identity;

	//------------------------------------------------------------
	void Awake()
	{
	}
		
	//------------------------------------------------------------
	// Use this for initialization
	void Start()
	{
		MuzzleEffect.SetupPool();

		// Update rebuilds the pose from these every frame, so the motion offsets never accumulate.
		mInitOffset = transform.localPosition;
		mInitRotation = transform.localRotation;
	}
	
	//------------------------------------------------------------
	void Update () 
	{
		ShootMotion.update();
		transform.localPosition = mInitOffset + ShootMotion.DeltaTrans;

		// Only DeltaRot.x is used, tilting the model about the local x axis.
		Quaternion qt = Quaternion.AngleAxis(ShootMotion.DeltaRot.x, Vector3.right);
		transform.localRotation = qt * this.mInitRotation;
	}
	//------------------------------------------------------------
	public void fire(Transform cameraTrans)
	{
		// Bullet
		GameObject go = GameObject.Instantiate(BulletPrefab) as GameObject;
		// The bullet starts at the camera and follows the camera's forward direction; the muzzle
		// transform only places the flash.
		go.transform.position = cameraTrans.position;

		Bullet bullet = go.GetComponent<Bullet>();
		if(bullet)
		{
			bullet.MoveDir = cameraTrans.forward;
			bullet.FireType = FIRE_TYPE.SINGLE;
		}

		// Muzzle

		MuzzleEffect.ShowMuzzleEffect(MuzzleTransform, true, null);

		// shoot motion
		ShootMotion.beginMotion(); 
	}
}
