/*
 * Turns mouse motion into yaw and pitch angles and rebuilds the object's rotation from them every
 * frame. Left Shift toggles the cursor between locked and free, and mouse input is read only while
 * the cursor is locked. The scale for each axis comes from the Option instance registered in
 * Singleton, and resetCameraRotation sets both angles back to zero.
 */
using UnityEngine;using System.Collections;
public class CameraController : MonoBehaviour {
	/////////////////////////////////
	// 変数宣言
	/////////////////////////////////
	// マウス感度
	public  Vector2 Sensitivity       = Vector2.one;	
	// カメラ情報(角度=姿勢)
	private Vector2 mLookAtDegree;
	
	/////////////////////////////////
	// メイン処理
	/////////////////////////////////
	//----------------------------------
	// Awake
	//----------------------------------
	void Awake(){
		Singleton.ICameraController = this;
	}
	//----------------------------------
	// 初期化
	//----------------------------------
	void Start ()
	{
	}

	//----------------------------------
	// 更新
	//----------------------------------
	void Update ()
	{
		// While the cursor is locked, mouse input is applied before the Shift check, so the frame
		// that unlocks the cursor still turns the camera.
		if(Cursor.lockState == CursorLockMode.Locked){
			// マウス操作対応
			operateCamera();
			if(Input.GetKeyDown(KeyCode.LeftShift)){
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
			}
		}else{
			if(Input.GetKeyDown(KeyCode.LeftShift)){
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
			}
		}
		
		// クオータニオンにより回転を行う処理
		Quaternion lookAtQua = Quaternion.AngleAxis(mLookAtDegree.y, Vector3.right);	// 見上げ、見下げのアノテーション
		Quaternion headingQua = Quaternion.AngleAxis(mLookAtDegree.x, Vector3.up);		// 向きのアノテーション
		// Yaw about world up is applied after pitch about the local right axis, so the view never
		// rolls. A positive pitch looks down, which is why mouse Y is subtracted. Pitch 30 with
		// yaw 90 looks 30 degrees down while facing +X.
		transform.rotation = headingQua * lookAtQua;	// 合写
	}
	
	public void resetCameraRotation(){
		mLookAtDegree = Vector2.zero;
	}
	
	//----------------------------------
	// カメラ操作（マウス対応）
	//----------------------------------
	void operateCamera(){
		float mx = Input.GetAxis("Mouse X");
		float my = Input.GetAxis("Mouse Y");
		
		// マウスの移動量×マウス感度で、カメラの角度を加減算
		mLookAtDegree.x += mx * Singleton.IOption.SensitivityHorizontal;
		mLookAtDegree.y -= my * Singleton.IOption.SensitivityVertical ;
		
		//-360 ～ 360 を超えたらループさせる
		if(mLookAtDegree.x > 360.0f){
			// Wraps by one full turn: 365 becomes 5 and -370 becomes -10.
			mLookAtDegree.x -= 360.0f ;
		}else if(mLookAtDegree.x < -360.0f){
			mLookAtDegree.x += 360.0f ;
		}
		
		// mLookAtDegree.y を -80 ～ 80 の範囲を超えないようにする
		if(mLookAtDegree.y > 80.0f){
			// Pitch is clamped to ±80 so the view never tips past straight up or straight down.
			mLookAtDegree.y = 80.0f ; //上限オーバーしたら上限に設定
		}else if(mLookAtDegree.y <= -80.0f){
			mLookAtDegree.y = -80.0f ; //下限オーバーしたら下限に設定
		}	
	}
}
