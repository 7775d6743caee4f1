/*
 * Moves its object along a ballistic arc by feeding each frame's displacement to a MoveManager on
 * the same object. Each shoot method sets the starting velocity and starts flight. Each frame,
 * Update lowers the vertical speed by gravity and then adds velocity times time. stop only halts
 * the motion.
 */
using UnityEngine;

public class GravityController : MonoBehaviour {
	private Vector3 _Velocity;
	private bool _Flying;
	public  float Gravity = 9.8f;
	public  float SpeedRate = 1.0f;
	
	private MoveManager _MoveManager;
	
	void Awake(){
		_MoveManager = GetComponent<MoveManager>();
	}
	
	void Start () {
	}
	
	void Update () {
		// 飛行中なら
		if(_Flying){
			// SpeedRate scales simulated time, so a value of 2 plays the arc twice as fast.
			float delTime = SpeedRate * Time.deltaTime;
			
			// 時間を加えて物体に重力の力を加えていく
			_Velocity.y -= Gravity * delTime;
			
			// 物体の移動量は、ベクトル×重力係数。X・Zは変わらず、Yはこの時点でキャラクタの移動式に移動する
			_MoveManager.addMove(_Velocity * delTime);
		}
	}
	
	// 停止する
	public void stop(){
		_Flying = false;
	}
	
	// 放物線終了判定＋物体を地面に落とす
	public void freeFall()
	{
		_Flying = true;
		_Velocity = Vector3.zero;
	}
	
	// ローカル方向とスピードを指定し、放物線を飛ばす
	public void shootLocal(Vector3 dir, float speedPerSec){
		_Flying = true;
		// 向きと角度から飛ばす方向を生成する
		_Velocity = transform.TransformDirection(dir.normalized);
		_Velocity *= speedPerSec;
	}

	// ワールド座標方向とスピードを指定し、放物線を飛ばす
	public void shootWorld(Vector3 dir, float speedPerSec){
		_Flying = true;
		_Velocity = dir.normalized;
		_Velocity *= speedPerSec;
	}
	
	// 方向と時間と座標を指定して、指定した時間で指定された場所へ飛ばす
	public void shootTime(Vector3 targetPos, float reachTime)
	{
		_Flying = true;
		
		// 自身から目標座標までの向きを求める
		Vector3 diff = targetPos - transform.position;
		
		// 水平方向の距離
		Vector3 horizontalDist = diff;
		// Horizontal speed is distance over time. vy solves dy = vy·T − g·T²/2, giving vy = dy/T +
		// g·T/2. With dy 0, T 2 and g 9.8, vy is 9.8.
		horizontalDist.y = 0.0f;
		
		// 速度 = 距離 ÷ 時間 で初速度を求める
		_Velocity = horizontalDist / reachTime;
		
		// 指定座標に行くまでの時間と初速度から、Yの初速度を求める
		_Velocity.y = diff.y / (reachTime) + 0.5f * (reachTime) * reachTime * Gravity / reachTime;
	}
	
	// 方向と角度と座標を指定して、指定位置へ飛ばす
	public void shootAngle(Vector3 targetPos, float degree)
	{
		_Flying = true;
		
		float rad = degree * Mathf.Deg2Rad;
		
		float sin = Mathf.Sin(rad);
		float cos = Mathf.Cos(rad);
		
		// 自身から目標座標までの向きを求める
		Vector3 diff = targetPos - transform.position;
		
		Vector3 diff2D = new Vector3(diff.x, 0.0f, diff.z);
		float L = diff2D.magnitude;
		
		float sqr = -(2.0f * L * sin) / (cos * Gravity) + 2.0f * diff.y / Gravity;
		// The value before the root is t² = 2(L·tanθ − dy)/g, negated; its absolute value is taken
		// before the root. Then t sets the horizontal speed to L/t and the vertical speed to
		// L·tanθ/t. For L 10, 45 degrees and dy 0, t is about 1.43 and both speeds are about 7.
		sqr = Mathf.Sqrt(Mathf.Abs(sqr));
		
		_Velocity = diff2D / sqr;
		_Velocity.y = (L / sqr) / cos * sin;
	}
	
	// 初速度を指定して飛ばす
	public void shootHorizontalSpeed(Vector3 targetPos, float horizontalSpeed)
	{
		// Flight time is horizontal distance over speed. A distance of 10 at speed 5 takes 2 s, so
		// with dy 0, vy is 9.8.
		_Flying = true;
		
		// 自身から目標座標までの向きを求める
		Vector3 diff = targetPos - transform.position;
		
		// 水平方向の距離
		Vector3 horizontalDist = new Vector3(diff.x, 0.0f, diff.z);
		
		// 水平距離
		float dist = horizontalDist.magnitude;
		
		// 目的地までの時間を求める
		float t = dist / horizontalSpeed;
		
		// 飛ばす初速度を求める
		_Velocity = horizontalDist.normalized * horizontalSpeed;
		
		// 指定座標に行くまでの時間と初速度から、Yの初速度を求める
		_Velocity.y = (diff.y + 0.5f * t * t * Gravity) / t;
	}
}
