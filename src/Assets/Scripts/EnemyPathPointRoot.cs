/*
 * Holds one named path: the root object's name and the EnemyPathPoint of each child, in hierarchy
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

// ルート移動クラス
public class EnemyPathRoot {
	public string KeyName{ get; private set; }
	public List<EnemyPathPoint> PathList{ get { return mPathList; }}
	
	// パスの必要情報
	public List<EnemyPathPoint> mPathList = new List<EnemyPathPoint>();

	// 子からパスの情報をセットアップする
	public void setupPath(GameObject rootPathObj){
		KeyName = rootPathObj.name;
		foreach(Transform child in rootPathObj.transform){
			mPathList.Add(child.GetComponent<EnemyPathPoint>());
		}
	}
}
