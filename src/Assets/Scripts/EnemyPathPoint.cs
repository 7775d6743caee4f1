using UnityEngine;

public class EnemyPathPoint : MonoBehaviour {
	/// <summary>
	/// Seconds to travel from the previous point to this one at speed rates of 1. Zero or less
	/// jumps instantly. The first point's value is never read.
	/// </summary>
	public float ArriveTime = 1.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
