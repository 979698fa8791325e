using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as its user does: the example's launch, then its commands. What the stand-in
/// prints (the screen's drawing, sounds, opened links) comes back as text. Each test starts with no
/// saved settings.
/// </summary>
public abstract class Play
{
	// Taps, read off the drawing that "screen" prints.
	protected const string EightBall = "click 190 350", NineBall = "click 414 350", UkEightBall = "click 638 350", SettingsButton = "click 862 350",
		AboutButton = "click 65 575", MoreGames = "click 155 575", StatsButton = "click 260 574", SinglePlayer = "click 370 350", TwoPlayer = "click 710 350",
		NameOne = "click 220 135", NameTwo = "click 860 135", AvatarOne = "click 116 246", RacksThree = "click 610 375", SkillHard = "click 832 471",
		IndividualControls = "click 540 465", StartGame = "click 900 575", Back = "click 110 575",
		ControlOne = "click 220 280", ControlTwo = "click 860 280", HandTwo = "click 860 465",
		SettingsControl = "click 220 250", SettingsHand = "click 220 435", Table = "click 470 250", SoundFx = "click 790 147", Music = "click 790 227",
		Room = "click 790 307", Guide = "click 790 387", ResetGame = "click 790 467", Cancel = "click 380 375", Yes = "click 700 375",
		Website = "click 540 460", RateGame = "click 880 575", Facebook = "click 495 575", Twitter = "click 585 575";
	protected const string ClickSound = "sound sounds/buttonClick 1";

	protected Play() => PlayerPrefs.DeleteAll();

	protected static string Avatar(int index) => $"click {220 + 160 * (index % 5)} {246 + 200 * (index / 5)}";

	/// <summary>Launches with seed 0 (avatars 7 and 8, names Will and Jennifer, no rate prompt).</summary>
	protected static string Run(params string[] commands) => RunWithSeed(0, commands);

	protected static string RunWithSeed(int seed, params string[] commands)
	{
		UnityEngine.Random.seed = seed;
		Program.Launch();
		return Continue(commands);
	}

	protected static string Continue(params string[] commands)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.Commands(new StringReader(string.Join("\n", commands)));
		return output.ToString();
	}

	/// <summary>From the launch through Start Game into "Level1".</summary>
	protected static string ToLevel1(string mode = EightBall) => Run("wait 3", mode, "wait 0.1", SinglePlayer, "wait 0.1", StartGame, "wait 1");
}
