/*
 * Starts a lone Singleton and Option in a temporary folder holding the given file, then reads the
 * sensitivities back. Only keys under [Setting] count, a missing key keeps 0.5, and an unreadable
 * value keeps the default.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// Option reads its sensitivities from d:\AimingGameSetting.ini in the folder the game starts from
public class SettingsFileTests
{
	//------------------------------------------------------------
	static Option startOption(string settings)
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		// "d:\..." is not a root on Unix-like systems, so there Path.Combine puts a file of that
		// literal name in the folder; on Windows, where it is rooted, Combine returns it alone.
		File.WriteAllText(Path.Combine(folder, @"d:\AimingGameSetting.ini"), settings);
		string previous = Directory.GetCurrentDirectory();
		// Option looks in the working directory; the finally block restores it and deletes the
		// folder.
		Directory.SetCurrentDirectory(folder);
		try
		{
			Engine.reset();
			GameObject go = new GameObject("Singleton");
			go.AddComponent<Singleton>();
			go.AddComponent<Option>();
			Engine.runFrame();
			return Singleton.IOption;
		}
		finally
		{
			Directory.SetCurrentDirectory(previous);
			Directory.Delete(folder, true);
		}
	}

	//------------------------------------------------------------
	[Fact]
	public void sensitivitiesComeFromTheFileElseHalf()
	{
		Option option = startOption("[Other]\nMouseSensitivityVertical=3\n[Setting]\nMouseSensitivityHorizontal = 2.5\nMouseSensitivityVertical=0.75\n");
		Assert.Equal(2.5f, option.SensitivityHorizontal);
		Assert.Equal(0.75f, option.SensitivityVertical);

		option = startOption("[Setting]\nMouseSensitivityHorizontal=2.5\n[Other]\nMouseSensitivityVertical=3\n");
		Assert.Equal(2.5f, option.SensitivityHorizontal);
		Assert.Equal(0.5f, option.SensitivityVertical);

		// An unreadable value keeps the default; the file's decimal point holds in any culture
		CultureInfo previous = CultureInfo.CurrentCulture;
		// de-DE uses a comma as its decimal separator.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			option = startOption("[Setting]\nMouseSensitivityHorizontal=fast\n");
		}
		finally
		{
			CultureInfo.CurrentCulture = previous;
		}
		Assert.Equal(option.SensitivityHorizontalDefault, option.SensitivityHorizontal);
		Assert.Equal(0.5f, option.SensitivityVertical);
	}
}
