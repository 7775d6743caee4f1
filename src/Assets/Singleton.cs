/*
 * Holds static references through which scene components find each other. Components assign their
 * own entry in Awake, as PlayerController, ReloadSlider and UIBulletNum do. IOption is read in
 * this object's Start from an Option on the same GameObject and can only be set here.
 */
using UnityEngine;

//------------------------------------------------------------
public class Singleton : MonoBehaviour 
{
	//------------------------------------------------------------
	public static AimingGameRule 	IAimingGameRule { get; set; }
	public static PlayerController 	IPlayerController { get; set; }
	public static CameraController 	ICameraController { get; set; }
	public static EnemyPathManager 	IEnemyPathManager { get; set; }
	public static EnemyManager 		IEnemyManager { get; set; }
	public static EnemyGenerator 	IEnemyGenerator { get; set; }

	// UI
	public static ReloadSlider 		ReloadSlider { get; set; }
	public static UIBulletNum		UIBulletNum { get; set; }

	// Option
	public static Option 			IOption { get; private set; }

	//------------------------------------------------------------
	private void Start () 
	{
		IOption = GetComponent<Option>();
	}

	//------------------------------------------------------------
	private void Update () 
	{
	}
}
