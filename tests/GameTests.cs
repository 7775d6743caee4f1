/*
 * Each test rebuilds the scene and runs one empty frame, then plays only through runLine strings
 * as the host does. It reads results back through Singleton, the ammo text, the reload slider's
 * activity and GUI.Drawn. aim turns the camera onto a point in a single frame, and waitForEnemy
 * steps frames until an enemy on a given path exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

// The game on the host's scene, played through the stand-in's input as the host feeds it
public class GameTests
{
	//------------------------------------------------------------
	public GameTests()
	{
		GameScene.build();
		// This frame lets scoreIsOnTheScreen find "Score : 0" drawn without running a frame
		// itself.
		run("");
	}

	//------------------------------------------------------------
	static void run(string line) { runLine(line); }
	static PlayerController player { get { return Singleton.IPlayerController; } }
	static Transform camera { get { return Singleton.ICameraController.transform; } }
	static string ammo { get { return Singleton.UIBulletNum.GetComponent<Text>().text; } }
	static bool reloading { get { return Singleton.ReloadSlider.gameObject.activeSelf; } }
	static bool drawn(string text) { return GUI.Drawn.Exists(c => c.Text == text); }

	//------------------------------------------------------------
	// Turns the locked camera to a point in one frame (sensitivity 0.5)
	static void aim(Vector3 target)
	{
		Vector3 dir = target - camera.position;
		// Angle differences are doubled to undo the 0.5 sensitivity; pitch is current minus target
		// because a positive DY turns the view up, e.g. looking 10° further down needs DY = -20.
		run("look " + (yaw(dir) - yaw(camera.forward)) * 2 + " " + (pitch(camera.forward) - pitch(dir)) * 2);
	}

	//------------------------------------------------------------
	static EnemyController waitForEnemy(string key)
	{
		while(!Singleton.IEnemyManager.Enemies.Exists(e => e.MovePathKeyName == key)) run("");
		// The loop above has no frame limit.
		return Singleton.IEnemyManager.Enemies.Find(e => e.MovePathKeyName == key);
	}

	//------------------------------------------------------------
	[Fact]
	public void lookTurnsTheLockedCameraWithinPitchLimits()
	{
		// Without LeftShift the look does nothing; after it, ten frames of (10, 4) at 0.5 give yaw
		// 50 and pitch -20. The player body takes the yaw a frame later, pitch stops at 80 down,
		// and a second LeftShift stops the turning.
		run("look 10 0 10");
		Assert.Equal(0.0f, yaw(camera.forward), 3);
		run("LeftShift");
		run("look 10 4 10");
		Assert.Equal(50.0f, yaw(camera.forward), 2);
		Assert.Equal(-20.0f, pitch(camera.forward), 2);
		run("");
		Assert.Equal(50.0f, yaw(player.transform.forward), 2);
		run("look 0 -40 10");
		Assert.Equal(80.0f, pitch(camera.forward), 2);
		run("LeftShift");
		run("look 10 4 10");
		Assert.Equal(50.0f, yaw(camera.forward), 2);
	}

	//------------------------------------------------------------
	[Fact]
	public void walkFollowsTheHeadingUpToTheLimitAndStops()
	{
		run("LeftShift");
		run("look 180 0");
		// After 60 frames of walking at yaw 90, 30 more frames must carry the player 3 m along +x;
		// with W released, 20 frames later the player no longer moves.
		run("W 60");
		Vector3 start = player.transform.position;
		run("W 30");
		Vector3 moved = player.transform.position - start;
		Assert.Equal(3.0f, moved.x, 1);
		Assert.Equal(0.0f, moved.z, 2);
		run("20");
		start = player.transform.position;
		run("20");
		Assert.Equal(start, player.transform.position);
	}

	//------------------------------------------------------------
	[Fact]
	public void jumpRisesAndLands()
	{
		run("Space");
		run("20");
		run("Space");
		// The peak, sampled over 150 frames, must lie between 4.5 and 5.5 m, and the player must
		// end exactly on y = 0.
		float top = 0.0f;
		for(int i = 0; i < 150; i++)
		{
			run("");
			top = System.Math.Max(top, player.transform.position.y);
		}
		Assert.InRange(top, 4.5f, 5.5f);
		Assert.Equal(0.0f, player.transform.position.y);
	}

	//------------------------------------------------------------
	[Fact]
	public void singleShotFiresOncePerIntervalWithFlashAndKick()
	{
		Transform weapon = player.SingleWeaponObject.transform;
		Vector3 rest = weapon.localPosition;
		run("Mouse0");
		run("");
		Assert.Equal("4/5", ammo);
		Assert.NotEqual(rest, weapon.localPosition);
		List<GameObject> flashes = new List<GameObject>();
		// One shot leaves exactly one active flash under the muzzle.
		foreach(Transform flash in weapon.GetComponent<WeaponController>().MuzzleTransform) flashes.Add(flash.gameObject);
		Assert.Single(flashes);
		Assert.True(flashes[0].activeSelf);
		// A click right after a shot is ignored; 20 frames later the next click fires.
		run("Mouse0");
		Assert.Equal("4/5", ammo);
		run("20");
		run("Mouse0");
		Assert.Equal("3/5", ammo);
		run("20");
		Assert.Equal(rest, weapon.localPosition);
	}

	//------------------------------------------------------------
	[Fact]
	public void fullAutoFiresWhileHeld()
	{
		run("Mouse1");
		// Holding fire for 60 frames spends nine of the 20 full-auto rounds.
		run("Mouse0 60");
		Assert.Equal("11/20", ammo);
	}

	//------------------------------------------------------------
	[Fact]
	public void rightClickSwitchesWeapons()
	{
		run("Mouse1");
		Assert.True(player.FullAutoWeaponObject.activeSelf);
		Assert.False(player.SingleWeaponObject.activeSelf);
		// The empty line releases Mouse1 between the two clicks.
		run("");
		run("Mouse1");
		Assert.True(player.SingleWeaponObject.activeSelf);
		Assert.False(player.FullAutoWeaponObject.activeSelf);
	}

	//------------------------------------------------------------
	[Fact]
	public void reloadFillsTheSliderThenTheMagazine()
	{
		run("Mouse0");
		// After 31 frames the slider is near 0.5 and the magazine is untouched; 32 frames later
		// the slider is hidden and the magazine is full.
		run("R");
		run("30");
		Assert.True(reloading);
		Assert.Equal(0.5f, Singleton.ReloadSlider.GetComponent<Slider>().value, 1);
		Assert.Equal("4/5", ammo);
		run("32");
		Assert.False(reloading);
		Assert.Equal("5/5", ammo);
	}

	//------------------------------------------------------------
	[Fact]
	public void ammoTextShowsTheWeaponInHand()
	{
		Assert.Equal("5/5", ammo);
		run("Mouse1");
		run("Mouse0 Mouse1");
		Assert.Equal("19/20", ammo);
	}

	//------------------------------------------------------------
	[Fact]
	public void wavesWalkTheirPathsVanishAndStartAgain()
	{
		EnemyController first = waitForEnemy("L_0");
		// The enemy starts near x = -6 and is near -3 one second later. The loop then runs up to
		// 6000 frames until 28 enemies are seen; the 28th is full-auto, back on L_0.
		Assert.InRange(first.transform.position.x, -6.0f, -5.9f);
		run("60");
		Assert.Equal(-3.0f, first.transform.position.x, 1);
		List<EnemyController> seen = new List<EnemyController>();
		for(int frame = 0; frame < 6000 && seen.Count <= 27; frame++)
		{
			run("");
			foreach(EnemyController enemy in Singleton.IEnemyManager.Enemies)
			{
				if(!seen.Contains(enemy)) seen.Add(enemy);
			}
		}
		// Relies on UnityEngine.Object's bool conversion, which is false once the object is
		// destroyed.
		Assert.False(first);
		Assert.Equal("R_0", seen[1].MovePathKeyName);
		Assert.Equal("EnemySingle(Clone)", seen[2].gameObject.name);
		Assert.Equal("L_1", seen[2].MovePathKeyName);
		Assert.Equal("EnemyFullAuto(Clone)", seen[27].gameObject.name);
		Assert.Equal("L_0", seen[27].MovePathKeyName);
	}

	//------------------------------------------------------------
	[Fact]
	public void bodyShotsHurtThenKillHeadShotKillsAtOnce()
	{
		EnemyController first = waitForEnemy("L_0");
		// A speed rate of 0 holds enemies in place, so the aim below stays on them.
		Singleton.IEnemyManager.EnemySpeedRate = 0.0f;
		Vector3 at = first.transform.position;
		run("LeftShift");
		aim(at + new Vector3(0, 1.0f, 0));
		run("Mouse0");
		run("20");
		Assert.Equal(0, Singleton.IAimingGameRule.Score);
		run("Mouse0 10");
		Assert.Equal(10, Singleton.IAimingGameRule.Score);
		Assert.True(Vector3.Dot(first.transform.position - at, camera.forward) > 0.2f);
		EnemyController second = waitForEnemy("R_0");
		aim(second.transform.position + new Vector3(0, 1.65f, 0));
		run("Mouse0 10");
		Assert.Equal(25, Singleton.IAimingGameRule.Score);
		run("120");
		Assert.False(first);
		Assert.DoesNotContain(first, Singleton.IEnemyManager.Enemies);
	}

	//------------------------------------------------------------
	[Fact]
	public void scoreIsOnTheScreen()
	{
		Assert.True(drawn("Score : 0"));
		Singleton.IAimingGameRule.Score = 30;
		run("");
		Assert.True(drawn("Score : 30"));
	}

	//------------------------------------------------------------
	[Fact]
	public void optionPanelSetsSensitivitiesAndHoldsFire()
	{
		// (1255, 15) toggles the panel; when open it draws "-" and eight controls in all. Pointer
		// persists between lines, so each click lands where the last "at" put it.
		run("at 1255 15");
		run("Mouse0");
		run("");
		Assert.True(drawn("-"));
		Assert.Equal(6, GUI.Drawn.Count - 2);
		run("30");
		run("at 1232 55");
		run("Mouse0");
		Assert.Equal(3.76f, Singleton.IOption.SensitivityHorizontal, 2);
		Assert.True(drawn("マウス水平感度(3.76)"));
		run("at 1090 75");
		run("Mouse0");
		// Three backspaces clear the field before 2 is typed; a following "x" leaves the value at
		// 2.
		run("type \\b\\b\\b2");
		Assert.Equal(2.0f, Singleton.IOption.SensitivityVertical);
		run("type x");
		Assert.Equal(2.0f, Singleton.IOption.SensitivityVertical);
		Assert.Equal("4/5", ammo);
		run("at 1255 15");
		run("Mouse0");
		// Here 20 is a frame count; once the panel is closed, the ammo reads 3/5 after the click
		// at (600, 400).
		run("at 600 400 20");
		Assert.True(drawn("+"));
		run("Mouse0");
		Assert.Equal("3/5", ammo);
	}

	//------------------------------------------------------------
	[Fact]
	public void fireAndReloadRules()
	{
		// R on a full magazine starts no reload; Mouse0 on an empty one does, switching weapons
		// cancels it, and 90 frames back on the single-shot weapon leave the magazine empty.
		run("R");
		Assert.False(reloading);
		for(int i = 0; i < 5; i++)
		{
			run("Mouse0");
			run("20");
		}
		Assert.Equal("0/5", ammo);
		run("Mouse0");
		Assert.True(reloading);
		run("Mouse1");
		Assert.False(reloading);
		run("");
		run("Mouse1 90");
		Assert.Equal("0/5", ammo);
	}

	//------------------------------------------------------------
	[Fact]
	public void roundResetClearsEnemiesWavesAmmoAndCamera()
	{
		run("LeftShift");
		run("look 20 10 30");
		run("Mouse0 390");
		Assert.Equal("EnemySingle(Clone)", Singleton.IEnemyManager.Enemies[0].gameObject.name);
		// After these four calls and one frame there are no enemies, the ammo is full, the camera
		// faces exactly Vector3.forward, and the next L_0 enemy is full-auto.
		Singleton.IEnemyManager.allDestroyEnemy();
		Singleton.IEnemyGenerator.resetGenerate();
		Singleton.IPlayerController.fullReload();
		Singleton.ICameraController.resetCameraRotation();
		run("");
		Assert.Empty(Singleton.IEnemyManager.Enemies);
		Assert.Equal("5/5", ammo);
		Assert.Equal(Vector3.forward, camera.forward);
		Assert.Equal("EnemyFullAuto(Clone)", waitForEnemy("L_0").gameObject.name);
	}
}
