/*
 * Moves a projectile along MoveDir at Speed, first ray-casting over this frame's step so that a
 * target within it is struck before the bullet moves past; a hit sends a damage record to the hit
 * part's parent object and removes the bullet, and otherwise it expires after LifeTime seconds.
 */
using UnityEngine;

//------------------------------------------------------------
public class Bullet : MonoBehaviour
{
	//------------------------------------------------------------
	public float Speed = 200.0f;
	public float Damage = 1.0f;
	public float LifeTime = 1.0f;

	public Vector3 MoveDir = Vector3.forward;
	public FIRE_TYPE FireType = FIRE_TYPE.SINGLE;

	//------------------------------------------------------------
	float mLifeTimer = 0.0f;

	//------------------------------------------------------------
	void Update()
	{
		// MoveDir must be unit length, or the ray checks a different distance than the bullet then
		// moves; at Speed 200 and a 1/60 s frame the step is 3.33 units.
		float moveDistance = Speed * Time.deltaTime;

		// 着弾
		RaycastHit hit;
		if(Physics.Raycast(transform.position, MoveDir, out hit, moveDistance))
		{
			HitNotifyToParent notify = hit.collider.GetComponent<HitNotifyToParent>();
			if(notify != null)
			{
				EnemyDamageInfo dmgInfo = new EnemyDamageInfo();
				dmgInfo.Damage = Damage;
				dmgInfo.HitParts = notify.Parts;
				dmgInfo.AttackDir = MoveDir;
				dmgInfo.HitPos = hit.point;
				dmgInfo.FireType = FireType;
				notify.ParentObject.SendMessage("HitBullet", dmgInfo);
			}
			Destroy(gameObject);
			return;
		}
		transform.position += MoveDir * moveDistance;

		mLifeTimer += Time.deltaTime;
		if(mLifeTimer >= LifeTime)
		{
			Destroy(gameObject);
		}
	}
}
