// Does Unity's part: builds the scene, runs frames of 1/60 s from the commands typed on standard input,
// and prints the screen after each line.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------
public static class Program
{
	/// <summary>
	/// Counts frames run since the process started; build does not reset it, and screen shows it
	/// times Time.deltaTime as the time.
	/// </summary>
	static int mFrames = 0;

	//------------------------------------------------------------
	static void Main()
	{
		GameScene.build();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			runLine(line);
			Console.Write(screen());
		}
	}

	//------------------------------------------------------------
	// Words, then a number of frames: keys and buttons held, "look DX DY", "at X Y", "type TEXT"
	public static void runLine(string line)
	{
		// Empty entries are dropped, so an empty line runs one frame with nothing held.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Keys, buttons and the mouse delta last only for the frames of the line that names them;
		// Pointer and Typed are not reset here and keep their last value.
		Input.Keys.Clear();
		Input.Buttons.Clear();
		Input.MouseDelta = Vector2.zero;
		int frames = 1;
		for(int i = 0; i < words.Length; i++)
		{
			KeyCode key;
			int count;
			// Each argument word is taken with ++i, so a missing one throws. A number is tried
			// before Enum.TryParse, which would otherwise accept it as a KeyCode value, and the
			// last number wins. "Mouse1" adds button 1 from its sixth character, "type" turns each
			// two-character \b into a backspace, and other words are ignored.
			if(words[i] == "look") Input.MouseDelta = new Vector2(number(words[++i]), number(words[++i]));
			else if(words[i] == "at") Input.Pointer = new Vector2(number(words[++i]), number(words[++i]));
			else if(words[i] == "type") Input.Typed = words[++i].Replace("\\b", "\b");
			else if(words[i].StartsWith("Mouse")) Input.Buttons.Add(words[i][5] - '0');
			else if(int.TryParse(words[i], out count)) frames = count;
			else if(Enum.TryParse(words[i], out key)) Input.Keys.Add(key);
		}
		// The same input is applied on every frame, so "look 10 4 10" adds the delta (10, 4) ten
		// times.
		for(int i = 0; i < frames; i++)
		{
			Engine.runFrame();
			mFrames++;
		}
	}

	//------------------------------------------------------------
	static float number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	//------------------------------------------------------------
	static string vector(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z);
	}

	//------------------------------------------------------------
	// The heading and the pitch (positive looking down) of a direction, in degrees
	public static float yaw(Vector3 direction) { return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg; }
	/// <summary>
	/// Adding 0.0f turns a -0 from Asin into +0; forward (0, 0, 1) gives yaw 0 and pitch 0, and (1,
	/// 0, 0) gives yaw 90.
	/// </summary>
	public static float pitch(Vector3 direction) { return -Mathf.Asin(direction.normalized.y) * Mathf.Rad2Deg + 0.0f; }

	//------------------------------------------------------------
	public static string screen()
	{
		PlayerController player = Singleton.IPlayerController;
		Vector3 forward = Singleton.ICameraController.transform.forward;
		StringBuilder text = new StringBuilder();
		text.AppendFormat(CultureInfo.InvariantCulture, "time {0:F2}s  player {1}  yaw {2:F1}  pitch {3:F1}\n", mFrames * Time.deltaTime,
			vector(player.transform.position), yaw(forward), pitch(forward));
		// Shows the single-shot weapon if its object is active, else the full-auto one.
		GameObject weapon = player.SingleWeaponObject.activeSelf ? player.SingleWeaponObject : player.FullAutoWeaponObject;
		text.Append("weapon " + weapon.name + "  ammo " + Singleton.UIBulletNum.GetComponent<Text>().text);
		if(Singleton.ReloadSlider.gameObject.activeSelf)
		{
			text.Append("  reload " + Singleton.ReloadSlider.GetComponent<Slider>().value.ToString("F2", CultureInfo.InvariantCulture));
		}
		text.Append('\n');
		foreach((string Kind, string Text, Rect Rect) control in GUI.Drawn)
		{
			text.AppendFormat("{0} \"{1}\" ({2}, {3}, {4}, {5})\n", control.Kind, control.Text, control.Rect.x, control.Rect.y, control.Rect.width, control.Rect.height);
		}
		foreach(EnemyController enemy in Singleton.IEnemyManager.Enemies)
		{
			text.Append("enemy " + enemy.gameObject.name + " " + vector(enemy.transform.position) + "\n");
		}
		return text.ToString();
	}
}
