/*
 * Keeps the list of live enemies, plus the stop flag, speed rate and position offset that enemies
 * and the generator read each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {
	public bool StopCharacter = true;		// 敵の動きを止めるか
	public float EnemySpeedRate = 1.0f;	// 敵の移動速度
	public Vector3 EnemyPosOfs = Vector3.zero;		// 敵の座標のオフセット。課題の設置位置補正用
	
	// 敵のリスト
	private List<EnemyController> mEnemies = new List<EnemyController>();
	public List<EnemyController> Enemies{ get { return mEnemies; } }

	void Awake(){
		Singleton.IEnemyManager = this;
	}
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void registerEnemy(EnemyController em){
		mEnemies.Add(em);
	}
	public void unregisterEnemy(EnemyController em){
		mEnemies.Remove(em);
	}
	public void allDestroyEnemy(){
		// Unity's Destroy does not run the enemy's own destroy method, so the list is cleared here
		// directly.
		foreach(EnemyController em in mEnemies){
			Destroy(em.gameObject);
		}
		mEnemies.Clear();
	}
}
