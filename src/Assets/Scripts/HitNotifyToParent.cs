using UnityEngine;

/// <summary>
/// Holds the owner object and which part of it this collider represents. It has no behaviour of its
/// own.
/// </summary>
public class HitNotifyToParent : MonoBehaviour {
	// 宛先のゲームオブジェクト
	public GameObject ParentObject;
	public EnemyDefine.PARTS Parts;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
