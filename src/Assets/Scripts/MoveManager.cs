/*
 * Adds up the displacements requested during a frame, applies them with one
 * CharacterController.Move in Update, then clears them.
 */
using UnityEngine;

public class MoveManager : MonoBehaviour {
	private CharacterController _CharaCtrl;
	private Vector3 mTotalVec;
	
	void Awake(){
		_CharaCtrl = GetComponent<CharacterController>();
	}
	
	void Start () {
	}
	
	void Update () {
		_CharaCtrl.Move(mTotalVec);
		// 最後に移動量をクリアする
		mTotalVec = Vector3.zero;
	}
	
	// ベクトルを足す
	public void addMove(Vector3 vec){
		mTotalVec += vec;
	}
}
