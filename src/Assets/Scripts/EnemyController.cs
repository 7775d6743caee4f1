/*
 * Moves one enemy from spawn to removal. It walks a named path point by point, takes hits, adds
 * score on the kill, and then falls under physics before it is destroyed. Start registers the
 * enemy with the manager and places it at the path's first point. Update switches between the
 * MOVE_PATH and DIE states. Reaching the path end or dying reports once to the generator's
 * per-wave destroy count.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {
	///////////////////////////////////
	// メンバ変数
	///////////////////////////////////
	// 敵ステータス
	public int Health = 1;	// HP
	public float HeadShotDamageRate = 2.0f;		// ヘッドショットダメージレート
	public float HeadShotScoreRate = 1.0f;		// ヘッドショットスコアレート
	public float MoveSpeedRate = 1.0f;
	public string MovePathKeyName = string.Empty;
	private static float Score = 10;

	// 倒れる時間
	public float DieToDestroyTime = 2.0f;
	public Vector3 DieForce = Vector3.forward;
	public Vector3 DieTorque = Vector3.right;
	
	// 参照情報
	public GameObject HeadObject;		// 当たり判定を取るパーツ群。頭
	public GameObject BodyObject;		// 当たり判定を取るパーツ群。ボディ
	public Rigidbody RootPhysics;
	public EZEffects.EffectImpact ImpactEffect;
	public FIRE_TYPE BulletHitType;

	// 各パーツの当たり判定コライダ
	public Collider[] PartsCollider{ get { return mPartsCollider; } }

	// 更新状態
	enum UPDATE_STATE{
		MOVE_PATH,	// パスの移動中
		DIE,		// 死亡
	}
	private UPDATE_STATE	mUpdateState;		// 更新ステート
	private Vector3 mMoveBeginPos = Vector3.zero;
	private int	mMovePathTargetIndex;
	private float mMoveProgress = 0.0f;	// 0.0～1.0進捗度
	private float mCurrentHealth;	// 現在のHP
	private float mDieTimer = 0.0f;
	private Collider[] mPartsCollider = new Collider[(int)EnemyDefine.PARTS.MAX];

	void Awake(){
		// SetupPool runs in Awake, so it comes before any ShowImpactEffect call from a hit.
		ImpactEffect.SetupPool();
	}
	
	// Use this for initialization
	void Start () {
		// 管理に登録する
		Singleton.IEnemyManager.registerEnemy(this);
		mCurrentHealth = Health;
		
		// 移動パスを設定する
		EnemyPathRoot pathRoot = Singleton.IEnemyPathManager.getPathRoot(MovePathKeyName);
		if(pathRoot != null){
			// 最初の位置を設定する
			transform.position = pathRoot.PathList[0].transform.position;
			// Index 0 is only the start position, so the first target is the second point. The
			// path needs at least two points.
			mMovePathTargetIndex = 1;
			mMoveBeginPos = transform.position;
			mMoveProgress = 0.0f;
		}

		// 当たり判定関連の設定を行う
		mPartsCollider[(int)EnemyDefine.PARTS.HEAD] = HeadObject.GetComponent<Collider>();
		mPartsCollider[(int)EnemyDefine.PARTS.BODY] = BodyObject.GetComponent<Collider>();
		// The root body has no collision or gravity while walking; die turns both on.
		RootPhysics.GetComponent<Collider>().enabled = false;
		RootPhysics.useGravity = false;
	}
	
	// Update is called once per frame
	void Update () {
		// 更新ステートで分岐
		switch(mUpdateState){
		case UPDATE_STATE.MOVE_PATH:
			updateMovePath();
			break;
		case UPDATE_STATE.DIE:
			updateDie();
			break;
		}
	}
	
	// 移動パスの更新処理
	private void updateMovePath(){
		EnemyPathRoot pathRoot = Singleton.IEnemyPathManager.getPathRoot(MovePathKeyName);
		if(pathRoot == null){
			return;
		}

		// 目標の位置
		EnemyPathPoint movePathPoint = pathRoot.PathList[mMovePathTargetIndex];
		
		// 移動速度分 進捗度を進める
		if(movePathPoint.ArriveTime > 0.0f){
			// Progress per frame is deltaTime / ArriveTime times both speed rates. With ArriveTime
			// 2, both rates at 1 and 0.02 s frames, progress grows by 0.01 per frame and the point
			// is reached after 100 frames. A zero or negative ArriveTime jumps to the point at
			// once.
			mMoveProgress += Time.deltaTime / movePathPoint.ArriveTime * MoveSpeedRate * Singleton.IEnemyManager.EnemySpeedRate;
			if(mMoveProgress > 1.0f){
				mMoveProgress = 1.0f;
			}
		}else{
			mMoveProgress = 1.0f;
		}
		
		// 移動始点と終点を補間して現在座標を求める
		Vector3 progPos = Vector3.Lerp(mMoveBeginPos, movePathPoint.transform.position, mMoveProgress);

		// 現在座標に移動オフセットを加えたものを適用する
		transform.position = progPos + Singleton.IEnemyManager.EnemyPosOfs;

		// 進捗度が1.0以上になったら
		if(mMoveProgress >= 1.0f){
			mMoveProgress = 0.0f;
			// The next segment starts from the raw point position. The manager offset is added
			// only when the position is written, so changing the offset shifts every enemy without
			// bending its path.
			mMoveBeginPos = movePathPoint.transform.position;
			// パスの次の位置へ
			mMovePathTargetIndex++;
			
			if(pathRoot.PathList.Count <= mMovePathTargetIndex){
				// パスの終端に到達したので消滅する
				destroy();
				Singleton.IEnemyGenerator.addEnemyDestroyCount();
			}
		}
	}

	// 死亡時の更新処理
	private void updateDie(){
		mDieTimer += Time.deltaTime;
		if(mDieTimer >= DieToDestroyTime){
			destroy ();
		}
	}

	///////////////////////////////////
	// アクセスメソッド
	///////////////////////////////////
	// 弾が当たったら
	private void HitBullet(EnemyDamageInfo dmgInfo){
		// An enemy at zero health ignores further hits, so the score and the destroy count are
		// applied only once.
		if(mCurrentHealth <= 0.0f){
			return;
		}
		
		ImpactEffect.ShowImpactEffect(dmgInfo.HitPos, dmgInfo.AttackDir);
		
		// HPを下げる
		float damage = dmgInfo.Damage;
		if(dmgInfo.HitParts == EnemyDefine.PARTS.HEAD){
			// ヘッドショットの場合はダメージを増加させる
			damage *= HeadShotDamageRate;
		}
		// A damage of 1 on the head with rate 2 removes 2 health. Any result at or below zero
		// kills the enemy.
		mCurrentHealth -= damage;
		// 死亡した
		if(mCurrentHealth <= 0.0f){
			float score = EnemyController.Score;
			if(dmgInfo.HitParts == EnemyDefine.PARTS.HEAD){
				score *= HeadShotScoreRate;
			}
			// Base score 10 times the head rate is truncated to an int: rate 1.5 gives 15 and rate
			// 1.25 gives 12.
			Singleton.IAimingGameRule.Score += (int)score;

			die(dmgInfo);
		}
	}

	// 死亡処理
	private void die(EnemyDamageInfo dmgInfo){
		mUpdateState = UPDATE_STATE.DIE;
		mDieTimer = 0.0f;
		
		// 当たった向きから死体の物理を動かす
		Vector3 atkDir = dmgInfo.AttackDir;
		atkDir.y = 0.0f;
		atkDir = atkDir.normalized;
		// The shot direction is flattened to the ground plane and turned into a rotation from +Z.
		// DieForce and DieTorque are written as if facing forward, so this rotation pushes the
		// body along the shot.
		Quaternion directionQuaternion = Quaternion.FromToRotation(Vector3.forward, atkDir);
		RootPhysics.GetComponent<Collider>().enabled = true;
		RootPhysics.useGravity = true;
		
		RootPhysics.AddForce(directionQuaternion * DieForce, ForceMode.Impulse);
		RootPhysics.AddTorque(directionQuaternion * DieTorque, ForceMode.Impulse);

		Singleton.IEnemyGenerator.addEnemyDestroyCount();
	}

	private void destroy(){
		Singleton.IEnemyManager.unregisterEnemy(this);
		Destroy (this.gameObject);
	}
}
