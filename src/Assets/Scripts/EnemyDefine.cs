/*
 * Body part ids for hit colliders; MAX only sizes per-part arrays.
 */
using UnityEngine;

public class EnemyDefine {
	public enum PARTS{
		BODY,
		HEAD,
		MAX
	}
}
