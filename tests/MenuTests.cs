/*
 * Walks the main menu the way a player would and checks what each screen shows and what it saves.
 * Each test launches with `Run` or `RunWithSeed`, clicks at fixed screen points, and reads the
 * printed drawing, sounds and opened links. It then checks `mainMenu`, `startup`, `ballScript` and
 * `PlayerPrefs`. Calling `Run` again relaunches, which is how the tests show that saved settings
 * load on the next start.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void LaunchRunsStartupThenLoadsTheMainMenu()
	{
		Assert.Contains("texture 0 0 1080 640 blackFill", Run("wait 0.02", "screen"));
		Assert.Equal((1080, 640, 2, "2x/"), (mainMenu.SCREEN_WIDTH, mainMenu.SCREEN_HEIGHT, mainMenu.mul, mainMenu.resourcePrefix));
		// Element 11 in Unity's column-major order is row 3, column 2, and it holds -1 in a
		// perspective projection.
		Assert.Equal(35.44, 1 / startup.ortho[0], 2);
		Assert.Equal(21, 1 / startup.ortho[5], 3);
		Assert.Equal(-1, startup.perspective[11]);

		string menu = Continue("wait 2", "screen");
		// Once the menu is up, the startup object is gone, but the listed objects and both room
		// objects are still there.
		Assert.Null(GameObject.Find("startup"));
		foreach (string kept in new[] { "light", "Camera", "tableOnly", "camParentMainMenu", "music" })
			Assert.NotNull(GameObject.Find(kept));
		Assert.True(startup.roomObj0 && startup.roomObj1);
		Assert.Contains("2x/gameName", menu);
		Assert.Contains("240 960 220 2x/mainMenu/btnsModes", menu);
		// Splitting on "button " gives one more piece than there are buttons, so this counts seven
		// buttons.
		Assert.Equal(7, menu.Split("button ").Length - 1);
		// When the menu settles, the main camera uses exactly the stored perspective matrix.
		for (int i = 0; i < 16; i++)
			Assert.Equal(Camera.main.projectionMatrix[i], startup.perspective[i]);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreensWithAClick()
	{
		foreach ((string button, GAME_MODE mode) in new[] { (EightBall, GAME_MODE.EIGHT_BALL), (NineBall, GAME_MODE.NINE_BALL), (UkEightBall, GAME_MODE.UK_EIGHT_BALL) })
		{
			// The mode is reset before each click so that the assertion proves the button set it.
			mainMenu.gameMode = GAME_MODE.CHALLENGE;
			string modeTypes = Run("wait 3", button, "wait 0.1", "screen");
			Assert.Equal(mode, mainMenu.gameMode);
			Assert.Contains("texture 260 240 560 220 2x/mainMenu/btnsModeType", modeTypes);
			Assert.Contains(ClickSound, modeTypes);
		}
		Assert.Contains("\"Sound FX:  ON\"", Run("wait 3", SettingsButton, "wait 0.1", "screen"));
		Assert.Contains("v1.0.0", Run("wait 3", AboutButton, "wait 0.1", "screen"));
		string stats = Run("wait 3", StatsButton, "wait 0.1", "screen");
		Assert.Contains("Total Time Played", stats);
		Assert.Contains(ClickSound, stats);
		Assert.Contains("open market://search?q=weltaria", Run("wait 3", MoreGames));
	}

	[Fact]
	public void PlayerCountOpensGameOptions()
	{
		string single = Run("wait 3", EightBall, "wait 0.1", SinglePlayer, "wait 0.1", "screen");
		Assert.Equal(MODE_TYPE.SINGLE_PLAYER, mainMenu.modeType);
		Assert.Contains("\"Game Options\"", single);
		Assert.Contains("Skill Level", single);

		string two = Run("wait 3", EightBall, "wait 0.1", TwoPlayer, "wait 0.1", "screen");
		Assert.Equal(MODE_TYPE.TWO_PLAYER, mainMenu.modeType);
		Assert.Contains("\"Choose Indivisual Controls\"", two);
		Assert.DoesNotContain("Skill Level", two);
		Assert.DoesNotContain("[ CPU ]", two);
	}

	[Fact]
	public void GameOptionsTakeNamesRacksAndSkill()
	{
		string options = Run("wait 3", EightBall, "wait 0.1", SinglePlayer, "wait 0.1", NameOne, "type Christopher", "wait 0.1", "done", "wait 0.1", RacksThree, "wait 0.1", SkillHard, "wait 0.1", "screen");
		// A typed name is cut to its first eight characters.
		Assert.Equal("Christop", mainMenu.playerNames[0]);
		// In single player, the second player becomes the CPU, with the suffix added to its name.
		Assert.Contains("button 680 100 360 70 \"Jennifer [ CPU ]\"", options);
		// Racks and skill are stored as indices: three racks reads 1 and hard reads 2.
		Assert.Equal((1, 2), (mainMenu.racksSelected, mainMenu.aiDifficulty));

		// Clearing the second name shows the warning and disables Start Game, so clicking it
		// leaves the menu loaded.
		string empty = Continue(NameTwo, "type ", "wait 0.1", "done", "wait 0.1", "screen", StartGame, "wait 1");
		Assert.Contains("\"Please enter the player names.\"", empty);
		Assert.Contains("\"Start Game »\" disabled", empty);
		Assert.DoesNotContain("Loading...", Continue("screen"));
		Assert.NotNull(GameObject.Find("mainMenu"));
	}

	[Fact]
	public void AvatarChoiceRenamesOnlyAnAvatarsName()
	{
		// Avatar(8) clicks at (700, 446), the second row's fourth cell. At seed 0 that is the
		// other player's avatar, so player one keeps avatar 7.
		string avatars = Run("wait 3", EightBall, "wait 0.1", TwoPlayer, "wait 0.1", AvatarOne, "wait 0.1", "screen", Avatar(8), "wait 0.1");
		Assert.Contains("\"Choose Avatar [ Will ]\"", avatars);
		Assert.Equal(7, mainMenu.chosenAvatar[0]);

		Continue(Avatar(3), "wait 0.1");
		// Player one's name was an avatar's name, so choosing avatar 3 replaces it with that
		// avatar's name.
		Assert.Equal((3, "David"), (mainMenu.chosenAvatar[0], mainMenu.playerNames[0]));

		Continue(NameOne, "type Zoe", "wait 0.1", "done", AvatarOne, "wait 0.1", Avatar(0), "wait 0.1");
		// A typed name is not an avatar's name, so it survives a new avatar choice.
		Assert.Equal((0, "Zoe"), (mainMenu.chosenAvatar[0], mainMenu.playerNames[0]));
	}

	[Fact]
	public void IndividualControlsCycleAndAreSaved()
	{
		// Player one's control is pressed once and player two's three times, and player two's hand
		// once.
		string controls = Run("wait 3", EightBall, "wait 0.1", TwoPlayer, "wait 0.1", IndividualControls, "wait 0.1", ControlOne, "wait 0.1",
			ControlTwo, "wait 0.1", ControlTwo, "wait 0.1", ControlTwo, "wait 0.1", HandTwo, "wait 0.1", "screen");
		Assert.Contains("\"Power Flick\"", controls);
		Assert.Contains("\"Left Handed\"", controls);
		Assert.Equal((CONTROLS.SWING, CONTROLS.SET_POWER), (mainMenu.controlMode[0], mainMenu.controlMode[1]));
		Assert.Equal((HAND_MODE.Right, HAND_MODE.Left), (mainMenu.handMode[0], mainMenu.handMode[1]));
		// SWING is saved as 1 and SET_POWER as 0, and a left hand as 1.
		Assert.Equal((1, 0, 1), (PlayerPrefs.GetInt("controlMode0", -1), PlayerPrefs.GetInt("controlMode1", -1), PlayerPrefs.GetInt("handMode1", -1)));
	}

	[Fact]
	public void StartGameSavesThePlayersAndLoadsLevel1()
	{
		// Nonzero rack counters are set first so the test can show Level1's start resets them.
		ballScript.racksPlayed = 2;
		ballScript.playersRackWonArray = new[] { 1, 1 };
		Assert.Contains("\"Loading...\"", Run("wait 3", EightBall, "wait 0.1", SinglePlayer, "wait 0.1", StartGame, "wait 0.5", "screen"));
		Assert.Equal(("Will", "Jennifer", 8), (PlayerPrefs.GetString("playerNames0", ""), PlayerPrefs.GetString("playerNames1", ""), PlayerPrefs.GetInt("chosenAvatar1", -1)));
		Assert.Equal("Jennifer [ CPU ]", mainMenu.playerNames[1]);
		// Half a second after Start Game, Level1's rail audio object does not exist yet. It
		// appears 0.3 s later.
		Assert.Null(GameObject.Find("railHitAudio"));

		Continue("wait 0.3");
		Assert.NotNull(GameObject.Find("railHitAudio"));
		Assert.Equal(0, ballScript.racksPlayed);
		Assert.Equal(new[] { 0, 0 }, ballScript.playersRackWonArray);
	}

	[Fact]
	public void SettingsChangeAndSaveEachOption()
	{
		PlayerPrefs.SetInt("musicVol", 0);
		// One press from a saved 0 gives step 1, which plays at volume 0.25 and is shown as 25%.
		Assert.Contains("sound music 0.25", Run("wait 3", SettingsButton, "wait 0.1", Music, "wait 0.1"));
		Assert.Equal(0.25f, GameObject.Find("music").GetComponent<AudioSource>().volume);

		string settings = Continue(SettingsControl, "wait 0.1", SettingsHand, "wait 0.1", Table, "wait 0.1", Room, "wait 0.1", Guide, "wait 0.1", "screen");
		foreach (string shown in new[] { "\"Power Flick\"", "\"Left Handed\"", "\"Blue\"", "\"Music: 25%\"", "\"Room: OFF\"", "\"Guide: OFF\"" })
			Assert.Contains(shown, settings);
		Assert.NotNull(GameObject.Find("room0"));
		// With the room off, room1 is removed while room0 remains.
		Assert.Null(GameObject.Find("room1"));

		// Turning sound effects off silences the click of the Back that follows.
		Assert.DoesNotContain(ClickSound, Continue(SoundFx, "wait 0.1", Back, "wait 0.1"));
		foreach ((string key, int value) in new[] { ("controlMode0", 1), ("handMode0", 1), ("selectedTable", 1), ("musicVol", 1), ("roomSelected", 0), ("guideEnabled", 0), ("soundEnabled", 0) })
			Assert.Equal(value, PlayerPrefs.GetInt(key, -1));

		// Relaunching applies the saved table, so the board's texture becomes table 1.
		Run("wait 0.1");
		Assert.Equal("tableTex/1", GameObject.Find("tableOnly/topBoard").GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void ResetGameAsksThenDeletesEverything()
	{
		PlayerPrefs.SetInt("musicVol", 2);
		PlayerPrefs.SetInt("totalGamesPlayed", 9);
		// Reset opens a confirmation. Cancel closes it and keeps the saved keys.
		Assert.Contains("Are you sure", Run("wait 3", SettingsButton, "wait 0.1", ResetGame, "wait 0.1", "screen"));
		Assert.DoesNotContain("Are you sure", Continue(Cancel, "wait 0.1", "screen"));
		Assert.True(PlayerPrefs.HasKey("musicVol"));

		Assert.DoesNotContain("Are you sure", Continue(ResetGame, "wait 0.1", Yes, "wait 0.1", "screen"));
		Assert.False(PlayerPrefs.HasKey("musicVol"));
		// Yes deletes every key, and the in-memory game total drops to 0 as well.
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("totalGamesPlayed", -1), mainMenu.totalGamesPlayed));
	}

	[Fact]
	public void StatsShowTheSavedTotals()
	{
		foreach ((string key, int value) in new[] { ("totalTimePlayed", 3725), ("totalGamesPlayed", 4), ("totalGamesWonSinglePlayer", 3), ("totalBallsPocketed", 20) })
			PlayerPrefs.SetInt(key, value);
		// 3725 s is 3600 + 120 + 5, shown as 1h 2m 5s.
		Assert.Contains("\"1h 2m 5s\\n\\n4\\n\\n3\\n\\n20\"", Run("wait 3", StatsButton, "wait 0.1", "screen"));
		PlayerPrefs.DeleteAll();
		// With nothing saved, the time shows as "- -" and the counts as 0.
		Assert.Contains("\"- -\\n\\n0\\n\\n0\\n\\n0\"", Run("wait 3", StatsButton, "wait 0.1", "screen"));
	}

	[Fact]
	public void AboutShowsCreditsAndOpensLinks()
	{
		string about = Run("wait 3", AboutButton, "wait 0.1", "screen", Website, RateGame, Facebook, Twitter);
		Assert.Contains("\"v1.0.0\\nCopyright © WeltaRia\\n\\nDeveloped by WeltaRia\\n", about);
		foreach (string link in new[] { "http://www.weltaria.example/", "market://details?id=com.weltaria.", "http://www.facebook.com/weltaria", "http://twitter.com/weltaria" })
			Assert.Contains("open " + link, about);
	}

	[Fact]
	public void RatePromptUntilRated()
	{
		// Seed 1: the menu's third draw is the 1 in 23.
		Assert.Contains("Please rate it", RunWithSeed(1, "wait 3", "screen"));
		Assert.DoesNotContain("Please rate it", Continue(Cancel, "wait 0.1", "screen"));

		// Cancel saved nothing, so seed 1 prompts again. Yes opens the store and saves the rated
		// flag, and the next launch does not prompt.
		string rated = RunWithSeed(1, "wait 3", Yes, "wait 0.1");
		Assert.Contains("open market://details?id=", rated);
		Assert.Equal(1, PlayerPrefs.GetInt("userRatedv1.0.0", 0));
		Assert.DoesNotContain("Please rate it", RunWithSeed(1, "wait 3", "screen"));
	}

	[Fact]
	public void BackAndEscapeGoToTheParentScreen()
	{
		const string menu = "2x/mainMenu/btnsModes", modeTypes = "btnsModeType", options = "\"Game Options\"";
		// Back and Escape each go up one screen, from controls to options, avatars, player count,
		// modes and finally the main menu.
		Run("wait 3", EightBall, "wait 0.1", TwoPlayer, "wait 0.1", IndividualControls, "wait 0.1");
		Assert.Contains(options, Continue(Back, "wait 0.1", "screen"));
		Assert.Contains(options, Continue(IndividualControls, "wait 0.1", "key Escape", "wait 0.1", "screen"));
		Assert.Contains("Choose Avatar", Continue(AvatarOne, "wait 0.1", "key Escape", "wait 0.1", "screen"));
		Assert.Contains(modeTypes, Continue(Avatar(0), "wait 0.1", Back, "wait 0.1", "screen"));
		Assert.Contains(modeTypes, Continue(TwoPlayer, "wait 0.1", "key Escape", "wait 0.1", "screen"));
		Assert.Contains(menu, Continue(Back, "wait 0.1", "screen"));
		Assert.Contains(menu, Continue(EightBall, "wait 0.1", "key Escape", "wait 0.1", "screen"));
		foreach (string screen in new[] { SettingsButton, StatsButton, AboutButton })
		{
			Assert.Contains(menu, Continue(screen, "wait 0.1", Back, "wait 0.1", "screen"));
			Assert.Contains(menu, Continue(screen, "wait 0.1", "key Escape", "wait 0.1", "screen"));
		}

		// Escape on the reset confirmation closes only the confirmation and leaves the settings
		// screen open.
		string closed = Continue(SettingsButton, "wait 0.1", ResetGame, "wait 0.1", "key Escape", "wait 0.1", "screen");
		Assert.DoesNotContain("Are you sure", closed);
		Assert.Contains("Sound FX", closed);
		Continue(Back, "wait 0.1", "key Escape", "wait 0.1");
		// Escape on the main menu sets the host's quit flag.
		Assert.True(Host.quit);
	}

	[Fact]
	public void SettingsComeBackOnTheNextLaunch()
	{
		PlayerPrefs.SetInt("totalBallsPocketed", 12);
		// Changes every setting, renames player two, gives player one avatar 2 and player two
		// SWING with a left hand, and then starts the game so that all of it is saved.
		Run("wait 3", SettingsButton, "wait 0.1", SettingsControl, "wait 0.1", SettingsHand, "wait 0.1", Table, "wait 0.1", Music, "wait 0.1", Room, "wait 0.1",
			Guide, "wait 0.1", SoundFx, "wait 0.1", Back, "wait 0.1", EightBall, "wait 0.1", TwoPlayer, "wait 0.1", NameTwo, "type Bo", "wait 0.1", "done",
			AvatarOne, "wait 0.1", Avatar(2), "wait 0.1", IndividualControls, "wait 0.1", ControlTwo, "wait 0.1", HandTwo, "wait 0.1", Back, "wait 0.1", StartGame, "wait 1");

		// The second launch reads back only what was saved.
		Run("wait 3");
		// Avatar 2's name replaced player one's avatar name, as in the avatar test.
		Assert.Equal(new[] { "Emily", "Bo" }, mainMenu.playerNames);
		Assert.Equal(new[] { 2, 8 }, mainMenu.chosenAvatar);
		Assert.Equal(new[] { CONTROLS.SWING, CONTROLS.SWING }, mainMenu.controlMode);
		Assert.Equal(new[] { HAND_MODE.Left, HAND_MODE.Left }, mainMenu.handMode);
		// The stat set before the first launch is untouched by these settings.
		Assert.Equal((false, 4, 1, 0, false, 12), (mainMenu.soundEnabled, mainMenu.musicVol, mainMenu.selectedTable, mainMenu.roomSelected, mainMenu.guideEnabled, mainMenu.totalBallsPocketed));
	}

	[Fact]
	public void MenuCameraGlidesOntoItsSwayingMount()
	{
		Run("wait 0.5");
		Transform camera = GameObject.Find("Camera").transform, mount = GameObject.Find("camParentMainMenu").transform;
		Assert.Same(mount, camera.parent);
		// At half a second the camera is already on the mount and placed at (0, 70, -70).
		Assert.True((camera.position - new Vector3(0, 70, -70)).magnitude < 0.01f);
		Continue("wait 1");
		Assert.Equal(27, mount.eulerAngles.x, 2);
		Continue("wait 4");
		Assert.True((camera.position - mount.position).magnitude < 0.1f);
		Assert.True(Vector3.Angle(camera.up, mount.up) < 0.5f);
		// The mount first reaches 27° on x, and four seconds later it sways 0.3° to 1.3° above
		// that while the camera has caught up to it.
		Assert.InRange(mount.eulerAngles.x - 27, 0.3f, 1.3f);

		// Back from a game that left the camera in ortho, the menu blends it to perspective over 5 s.
		Camera.main.projectionMatrix = startup.ortho;
		// Loads the menu scene directly, with no relaunch, so the camera keeps the ortho matrix.
		Application.LoadLevel("mainMenu");
		Continue("wait 2.5");
		// The first diagonal element's fraction of the way from ortho to perspective; halfway
		// through the blend it is near 0.5.
		float blended = (Camera.main.projectionMatrix[0] - startup.ortho[0]) / (startup.perspective[0] - startup.ortho[0]);
		Assert.InRange(blended, 0.4f, 0.6f);
		Continue("wait 3");
		// After 5.5 s the camera's matrix equals the perspective one, both its scale and its -1.
		Assert.Equal(startup.perspective[0], Camera.main.projectionMatrix[0]);
		Assert.Equal(startup.perspective[11], Camera.main.projectionMatrix[11]);
	}
}
