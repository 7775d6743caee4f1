/*
 * Holds the S100 spawn schedule as seven waves, which EnemyGenerator plays in table order. Each
 * entry picks the enemy prefab by fire type: SINGLE uses the single prefab and every other type
 * uses the full-auto one. Each entry also gives a delay in seconds and names the path to walk.
 * Path names must match child objects under the path manager, or the enemy never moves and its
 * wave never ends.
 */
using UnityEngine;

public class EnemyGenerateData {
	/////////////////////////////////
	// S100レベルの出現データ
	/////////////////////////////////
	static EnemyGenerator.GenerateInfo[] S100_Wave1 = {
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.0f,	"L_0"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	1.0f,	"R_0"),
	};
	static EnemyGenerator.GenerateInfo[] S100_Wave2 = {
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	0.0f,	"L_1"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	0.4f,	"R_1"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	0.4f,	"L_0"),
	};
	static EnemyGenerator.GenerateInfo[] S100_Wave3 = {
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.0f,	"L_0"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.5f,	"R_1"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	1.0f,	"R_2"),
	};
	static EnemyGenerator.GenerateInfo[] S100_Wave4 = {
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.0f,	"L_4"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.5f,	"R_0"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	0.8f,	"L_1"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	1.5f,	"R_2"),
	};
	static EnemyGenerator.GenerateInfo[] S100_Wave5 = {
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.0f,	"L_3"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.5f,	"R_2"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.8f,	"L_0"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	1.2f,	"2F_L_0"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	1.8f,	"R_0"),
	};
	/// <summary>
	/// Entries with delay 0 still appear one per frame, because the generator creates at most one
	/// enemy per Update.
	/// </summary>
	static EnemyGenerator.GenerateInfo[] S100_Wave6 = {
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	0.0f,	"F_0"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	0.0f,	"F_1"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	0.0f,	"F_2"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.6f,	"R_1"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.7f,	"R_0"),
	};
	static EnemyGenerator.GenerateInfo[] S100_Wave7 = {
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	0.0f,	"2F_L_0"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.RAPID,	1.0f,	"2F_L_1"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	1.5f,	"R_4"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	1.5f,	"L_1"),
		new EnemyGenerator.GenerateInfo(FIRE_TYPE.SINGLE,	2.0f,	"R_4"),
	};
	
	/// <summary>
	/// Static fields are set up in text order, so the wave arrays must stay above this table or it
	/// would hold nulls. A WaitTime of 0 starts each wave on its first frame.
	/// </summary>
	public static EnemyGenerator.WaveInfo[] S100_GenerateTable = {
		new EnemyGenerator.WaveInfo(0.0f, S100_Wave1),
		new EnemyGenerator.WaveInfo(0.0f, S100_Wave2),
		new EnemyGenerator.WaveInfo(0.0f, S100_Wave3),
		new EnemyGenerator.WaveInfo(0.0f, S100_Wave4),
		new EnemyGenerator.WaveInfo(0.0f, S100_Wave5),
		new EnemyGenerator.WaveInfo(0.0f, S100_Wave6),
		new EnemyGenerator.WaveInfo(0.0f, S100_Wave7),
	};
}
