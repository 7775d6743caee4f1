/*
 * Produces a timed position offset and X-rotation offset from animation curves. beginMotion starts
 * the motion. The owner must call update each frame and then read DeltaTrans and DeltaRot.
 */
using UnityEngine;

[System.Serializable]
public class WeaponMotion{
	public AnimationCurve TransXCurve;
	public AnimationCurve TransYCurve;
	public AnimationCurve TransZCurve;
	public AnimationCurve RotXCurve;

	public Vector3 TransPower = Vector3.zero;
	public Vector3 RotPower = Vector3.zero;
	public float MotionTime = 0.2f;

	private Vector3 mDeltaTrans = Vector3.zero;
	private Vector3 mDeltaRot = Vector3.zero;
	public Vector3 DeltaTrans{
		get { return mDeltaTrans; }
	}
	public Vector3 DeltaRot{
		get { return mDeltaRot; }
	}

	private float mMotionTimer; 
	
	
	public void update(){
		// モーション更新
		if(mMotionTimer > 0.0f){
			mMotionTimer -= Time.deltaTime;
			// The ratio runs from 0 to 1 over MotionTime: 0.05 s into 0.2 s gives 0.25. On the
			// frame the timer passes zero it can exceed 1, and the next frame sets both offsets to
			// zero.
			float ratio = 1.0f - mMotionTimer / MotionTime;
			
			mDeltaTrans.x = TransXCurve.Evaluate(ratio) * TransPower.x;
			mDeltaTrans.y = TransYCurve.Evaluate(ratio) * TransPower.y;
			mDeltaTrans.z = TransZCurve.Evaluate(ratio) * TransPower.z;

			mDeltaRot.x = RotXCurve.Evaluate(ratio) * RotPower.x;
			mDeltaRot.y = 0.0f;
			mDeltaRot.z = 0.0f;
		}else{
			mDeltaTrans = Vector3.zero;
			mDeltaRot = Vector3.zero;
		}
	}
	
	public void beginMotion(){
		mMotionTimer = MotionTime;
	}
}
