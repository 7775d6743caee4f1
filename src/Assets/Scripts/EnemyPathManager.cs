/*
 * At Awake, builds one path for each direct child, keyed by the child's name, and serves path
 * lookups to enemies.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyPathManager : MonoBehaviour {
	List<EnemyPathRoot> mPathRootList = new List<EnemyPathRoot>();

	void Awake(){
		Singleton.IEnemyPathManager = this;
		
		// 初期のパスのセットアップを行う
		foreach(Transform child in transform){
			EnemyPathRoot pathRoot = new EnemyPathRoot();
			pathRoot.setupPath(child.gameObject);
			mPathRootList.Add(pathRoot);
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// キー指定でルートパスを取得する
	public EnemyPathRoot getPathRoot(string keyName){
		EnemyPathRoot foundPathRoot = null;
		// Linear search: the first path with a matching name wins, and null means there was no
		// match.
		foreach(EnemyPathRoot pathRoot in mPathRootList){
			if(pathRoot.KeyName == keyName){
				foundPathRoot = pathRoot;
				break;
			}
		}
		return foundPathRoot;
	}
}
