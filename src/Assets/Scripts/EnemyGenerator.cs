/*
 * Spawns enemies wave by wave from GenerateTable, using three states per wave. It first waits
 * WaitTime, then spawns the list's entries one at a time. It then waits until as many enemies as
 * the list holds have reported through addEnemyDestroyCount. After the last wave it goes back to
 * the first, so the table loops for as long as generation runs.
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour {
	/////////////////////////////////
	// メンバ変数
	/////////////////////////////////
	// 出現データ
	[System.Serializable]
	public class GenerateInfo{
		public FIRE_TYPE BulletHitType;
		public float Time = 1.0f;
		public string MovePathKeyName = string.Empty;
		public float MoveSpeedRate = 1.0f;
		public GenerateInfo(FIRE_TYPE bulletHitType, float time, string movePathKeyName, float speedRate = 1.0f){
			BulletHitType = bulletHitType;
			Time = time;
			MovePathKeyName = movePathKeyName;
			MoveSpeedRate = speedRate;
		}
	}
	// ウェーブ情報
	public class WaveInfo{
		public float WaitTime;
		public GenerateInfo[] GenerateInfoList;
		public WaveInfo(float waitTime, GenerateInfo[] generateInfoList){
			WaitTime = waitTime;
			GenerateInfoList = generateInfoList;
		}
	}
	// 出現テーブル
	public WaveInfo[] GenerateTable{ get; set; }
	
	// 更新状態
	enum UpdateState{
		WaitWave,		// ウェーブ開始待ち
		Generate,		// 出現
		WaitAllDestroy	// 殲滅待ち
	}
	private float mWaveWaitTimer;
	private float mGenerateWaitTimer;
	private int	 mWaveTableIndex;
	private int  mGenerateTableIndex;
	private int	 mEnemyDestroyCountPerWave;
	
	private UpdateState	mUpdateState;			// ウェーブ進行
	
	public GameObject EnemySinglePrefab;
	public GameObject	EnemyFullAutoPrefab;
	
	/////////////////////////////////
	// メイン処理
	/////////////////////////////////
	void Awake(){
		Singleton.IEnemyGenerator = this;
	}
	
	void Start(){
	}
	
	// Update is called once per frame
	void Update () {
		// Generation pauses while the manager's StopCharacter flag is set, and that flag starts
		// out true.
		if(Singleton.IEnemyManager.StopCharacter){
			return;
		}
		
		if(GenerateTable == null){
			return;
		}
		
		if(GenerateTable.Length <= mWaveTableIndex){
			// ウェーブの終端に達しているので何もしない
			return;
		}
		
		// 現在のステートによって分岐
		WaveInfo wavInfo = GenerateTable[mWaveTableIndex];
		switch(mUpdateState){
		case UpdateState.WaitWave:
			// ウェーブが始まるまで待機
			mWaveWaitTimer += Time.deltaTime;
			
			// 時間が来たら
			if(mWaveWaitTimer > wavInfo.WaitTime){
				// 出現モードへ移る
				mUpdateState = UpdateState.Generate;
				// The per-wave count is zeroed only here, which is why resetGenerate leaves it
				// alone.
				mEnemyDestroyCountPerWave = 0;
			}
			break;
		case UpdateState.Generate:
			GenerateInfo genInfo = wavInfo.GenerateInfoList[mGenerateTableIndex];
			
			// 次の出現までの待機
			mGenerateWaitTimer += Time.deltaTime;
			if(mGenerateWaitTimer >= genInfo.Time){
				// Resetting to zero instead of subtracting drops any extra time, so each delay is
				// measured from the frame of the previous spawn.
				mGenerateWaitTimer = 0.0f;
				GameObject instObj = null;
				switch(genInfo.BulletHitType){
				case FIRE_TYPE.SINGLE:
					// 敵の機能を設定してゲームオブジェクトを配置する
					// パス指示
					instObj = Object.Instantiate(EnemySinglePrefab) as GameObject;
					break;
				default:
					// パス指示
					instObj = Object.Instantiate(EnemyFullAutoPrefab) as GameObject;
					break;
				}
				EnemyController enemyController = instObj.GetComponent<EnemyController>();
				// This runs before the new enemy's Start, which comes after Instantiate returns,
				// so Start already sees the key when it looks up the path.
				enemyController.MovePathKeyName = genInfo.MovePathKeyName;
				
				// 次の出現情報の設定へ
				mGenerateTableIndex++;
				if(mGenerateTableIndex >= wavInfo.GenerateInfoList.Length){
					// ウェーブ内の出現が上限に達したら、次のステートに移行する
					mGenerateTableIndex = 0;
					mUpdateState = UpdateState.WaitAllDestroy;
				}
			}
			break;
		// Both kills and enemies leaving the end of their path add to this count.
		case UpdateState.WaitAllDestroy:	// ウェーブの的が全滅するまで待つ
			// 現在の的が破壊されきったかどうかを判定する
			if(mEnemyDestroyCountPerWave >= wavInfo.GenerateInfoList.Length){
				// 的全滅ウェーブ終了
				// 次に移行する
				mUpdateState = UpdateState.WaitWave;
				// ウェーブ情報を次に
				mWaveTableIndex++;
				if(GenerateTable.Length <= mWaveTableIndex){
					// ウェーブの終端に達しているので最初に巻き戻る
					mWaveTableIndex = 0;
				}
				mWaveWaitTimer = 0.0f;
			}
			break;
		}
	}
	
	/////////////////////////////////
	// アクセス
	/////////////////////////////////
	public void resetGenerate(){
		// Restarts from wave 0 with both timers and the spawn index cleared.
		mUpdateState = UpdateState.WaitWave;
		
		mWaveTableIndex = 0;
		mWaveWaitTimer = 0.0f;
		mGenerateTableIndex = 0;
		mGenerateWaitTimer = 0.0f;
	}
	
	public void addEnemyDestroyCount(){
		// Each enemy calls this once, when it dies or when it reaches its path end.
		mEnemyDestroyCountPerWave++;
	}
}
