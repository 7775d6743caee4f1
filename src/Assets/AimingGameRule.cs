/*
 * Publishes itself through Singleton in Awake; in Start it hands the enemy generator its table and
 * clears StopCharacter on the enemy manager, and OnGUI draws Score in the top-left corner every
 * frame.
 */
using UnityEngine;

//------------------------------------------------------------
public class AimingGameRule : MonoBehaviour
{
	//------------------------------------------------------------
	public int Score = 0;

	//------------------------------------------------------------
	void Awake()
	{
		Singleton.IAimingGameRule = this;
	}
	//------------------------------------------------------------
	void Start()
	{
		// ゲーム開始
		Singleton.IEnemyGenerator.GenerateTable = EnemyGenerateData.S100_GenerateTable;
		Singleton.IEnemyManager.StopCharacter = false;
	}
	//------------------------------------------------------------
	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 200, 30), "Score : " + Score.ToString());
	}
}
