/*
 * Carries one hit's damage, body part, direction and position to an enemy.
 */
using UnityEngine;

public class EnemyDamageInfo {
	public float Damage;
	public EnemyDefine.PARTS HitParts;
	public Vector3	AttackDir;
	public Vector3 HitPos;
	public FIRE_TYPE FireType;
}
