/*
 * Writes the active weapon's ammo into a UI Text each frame as remaining/magazine, for example 3/5
 * for the single-shot weapon after two shots. It reads the player through Singleton, so the player
 * must have registered before this Update runs. Fire types not listed fall back to the full-auto
 * counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBulletNum : MonoBehaviour 
{
	private Text mText = null;

	//------------------------------------------------------------
	void Awake()
	{
		Singleton.UIBulletNum = this;
	}

	//------------------------------------------------------------
	void Start () 
	{
		mText = GetComponent<Text>();
	}
	
	//------------------------------------------------------------
	void Update () 
	{
		PlayerController pc = Singleton.IPlayerController;

		string str;
		switch(pc.FireType)
		{
			case FIRE_TYPE.SINGLE:
				str = Singleton.IPlayerController.SingleAmmo.ToString() + "/" + Singleton.IPlayerController.SingleMagazine.ToString();
				break;
			case FIRE_TYPE.RAPID:
			default:
				str = Singleton.IPlayerController.FullAutoAmmo.ToString() + "/" + Singleton.IPlayerController.FullAutoMagazine.ToString();
				break;
		}

		mText.text = str;
	}
}
