/*
 * Plays the game end to end through Program.Run and checks what it prints, the way a player would
 * drive it with typed lines. Play captures the console and splits the output into one chunk per
 * typed line, and Line picks one object's status row from a chunk. PlayerPrefs live in a file that
 * outlasts each run, so the constructor clears them and tests that need saved progress set them
 * before calling Play. A second Play in the same test starts a new game that still sees the first
 * game's stored settings.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the host example with typed lines, as a player would.
public class JobTests {
	/// <summary>
	/// Three typed lines, so the level's first status is played[3]. The 3.1 seconds covers the
	/// loading scene's 1.4 + 0.2 + 1.3 + 0.2 traced in the loading test.
	/// </summary>
	const string ToLevel = "Play\nNext\nwait 3.1\n";

	public JobTests()
	{
		// Saving an empty set rewrites the file, so every test starts as a fresh install.
		PlayerPrefs.DeleteAll();
	}

	// What the game printed at its start ([0]) and after each typed line.
	static string[] Play(string lines)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		Program.Run(new StringReader(lines));
		// Run echoes each line as "> " plus the line, so chunk i starts with the i-th typed line's
		// own text, and [0] is the output before any input.
		return output.ToString().Split("\n> ");
	}

	// The status line of an active object, or null where it is hidden or gone.
	static string Line(string printed, string name)
	{
		// The trailing space keeps "deathParticles" from matching "deathParticles(Clone)".
		return printed.Split('\n').FirstOrDefault(l => l == "  " + name || l.StartsWith("  " + name + " "));
	}

	[Fact]
	public void MusicAndSoundTogglesAreStoredAndRestoredOnEntry()
	{
		var played = Play("musicController\nsoundController\n");
		Assert.Contains("musicStatus \"OFF\" | soundStatus \"OFF\"", played[2]);
		Assert.Equal("  musicbtn sprite musicOff", Line(played[2], "musicbtn"));
		Assert.Equal("  musicControl off", Line(played[2], "musicControl"));
		Assert.Equal("  soundbtn sprite soundOff", Line(played[2], "soundbtn"));

		// The first game left both settings OFF, so this new game shows them off at start ([0]).
		// Toggling again at [3] and [4] turns them back ON.
		played = Play("Play\nBack\nmusicController\nsoundController\n");
		Assert.Equal("  musicbtn sprite musicOff", Line(played[0], "musicbtn"));
		Assert.Equal("  soundbtn sprite soundOff", Line(played[0], "soundbtn"));
		Assert.Equal("  musicControl off", Line(played[0], "musicControl"));
		Assert.Equal("  musicControl off", Line(played[1], "musicControl"));
		Assert.Equal("  musicbtn sprite musicOff", Line(played[2], "musicbtn"));
		Assert.Contains("musicStatus \"ON\" | soundStatus \"ON\"", played[4]);
		Assert.Equal("  musicbtn sprite musicOn", Line(played[4], "musicbtn"));
		Assert.Equal("  musicControl", Line(played[4], "musicControl"));
		Assert.Equal("  soundbtn sprite soundOn", Line(played[4], "soundbtn"));
	}

	[Fact]
	public void AnUnknownStoredSettingIsLeftAlone()
	{
		// A stored value that is neither ON nor OFF stays as it is when toggled, and the buttons
		// keep their on sprites.
		PlayerPrefs.SetString("musicStatus", "loud");
		PlayerPrefs.SetString("soundStatus", "loud");
		var played = Play("musicController\nsoundController\n");
		Assert.Contains("musicStatus \"loud\" | soundStatus \"loud\"", played[2]);
		Assert.Equal("  musicbtn sprite musicOn", Line(played[2], "musicbtn"));
		Assert.Equal("  musicControl", Line(played[2], "musicControl"));
		Assert.Equal("  soundbtn sprite soundOn", Line(played[2], "soundbtn"));
	}

	[Fact]
	public void QuitDialogShowsHidesAndQuits()
	{
		// Exit shows the dialog and No hides it. Escape at [3] shows it again, with the two ad
		// calls in the reverse order. Escape at [4] hides it with no ad call.
		var played = Play("Exit\nNo\nescape\nescape\nExit\nYes\nPlay\n");
		Assert.NotNull(Line(played[1], "Quit"));
		Assert.Contains("ad: ShowBanner 2\nad: BackPress\n", played[1]);
		Assert.Null(Line(played[2], "Quit"));
		Assert.NotNull(Line(played[3], "Quit"));
		Assert.Contains("ad: BackPress\nad: ShowBanner 2\n", played[3]);
		Assert.Null(Line(played[4], "Quit"));
		Assert.DoesNotContain("ad:", played[4]);
		Assert.EndsWith("Yes\nQuit\nthe game has quit\n", played[6]);
		// Yes sets quit, so Run stops reading: 7 chunks, the start plus six lines. The final Play
		// is never echoed.
		Assert.Equal(7, played.Length);
	}

	[Fact]
	public void MenuLinksOpenTheStoreShareAndPlay()
	{
		var played = Play("AD\nMore\nShare\nPlay\n");
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.examplestudio.bike.attack.race.extreme.classic.roads\n", played[1]);
		Assert.Contains("open: https://play.google.com/store/apps/developer?id=Example+Studio+Inc\n", played[2]);
		Assert.Contains("share: Car Parking in Plaza https://play.google.com/store/apps/details?id=com.examplestudio.smart.car.paking.plaza.driving.simulator\n", played[3]);
		// Each link's output lands in the chunk of the line that asked for it.
		Assert.Contains("scene 1 Level Selection |", played[4]);
	}

	[Fact]
	public void FreshInstallPreselectsLevel1AndBackOrEscapeReturns()
	{
		var played = Play("Play\nBack\nPlay\nescape\n");
		Assert.Equal("  Level1 sprite Pink", Line(played[1], "Level1"));
		// On a fresh install only Level1 is selected (Pink), and Level2 to Level8 stay Green.
		Assert.All(Enumerable.Range(2, 7), i => Assert.Equal("  Level" + i + " sprite Green", Line(played[1], "Level" + i)));
		Assert.NotNull(Line(played[1], "Nextbtn"));
		Assert.Contains("ad: BackPress\n", played[2]);
		Assert.Contains("scene 0 mainmenu |", played[2]);
		// Escape at [4] returns to the main menu, just as Back did at [2].
		Assert.Contains("scene 0 mainmenu |", played[4]);
	}

	[Fact]
	public void SavedProgressUnlocksLevelsAndALockedOneKeepsTheSelection()
	{
		// With 4 stored, Level3 starts selected.
		PlayerPrefs.SetInt("Level Cleared", 4);
		PlayerPrefs.SetString("musicStatus", "OFF");
		var played = Play("Play\nLevel2\nLevel4\nNext\nwait 3.1\n");
		Assert.Equal("  Level3 sprite Pink", Line(played[1], "Level3"));
		Assert.Equal("  musicControl off", Line(played[1], "musicControl"));
		Assert.Equal("  Level2 sprite Pink", Line(played[2], "Level2"));
		Assert.NotNull(Line(played[2], "Nextbtn"));
		// Level2 is unlocked: Next is shown and the lock is hidden.
		Assert.Null(Line(played[2], "Lockbtn"));
		Assert.Equal("  Level4 sprite Pink", Line(played[3], "Level4"));
		// Level4 is locked: the lock replaces Next.
		Assert.NotNull(Line(played[3], "Lockbtn"));
		Assert.Null(Line(played[3], "Nextbtn"));
		// Next loads Level2, build index 3, so selecting the locked Level4 did not change the
		// selection.
		Assert.Contains("scene 3 Level2 |", played[5]);
	}

	[Fact]
	public void LoadingAsksForTheInterstitialThenLoadsTheSelectedLevel()
	{
		// Each wait runs its seconds at 0.02 per frame. At 1.4 s no interstitial has been asked
		// for. By 1.6 s it has, at 2.9 s the loading scene is still up, and by 3.1 s Level1 is
		// loaded.
		var played = Play("Play\nNext\nwait 1.4\nwait 0.2\nwait 1.3\nwait 0.2\n");
		Assert.Contains("scene 10 LoadingScene |", played[2]);
		Assert.DoesNotContain("showInterstitial", played[3]);
		Assert.Contains("ad: showInterstitial True\n", played[4]);
		Assert.Contains("scene 10 LoadingScene |", played[5]);
		Assert.Contains("scene 2 Level1 |", played[6]);
	}

	[Fact]
	public void LevelStartsFrozenAndTheClockFailsItOnce()
	{
		PlayerPrefs.SetString("musicStatus", "OFF");
		var played = Play(ToLevel + "wait 1\nokaybtn\nwait 61\nwait 1\n");
		Assert.Contains("scene 2 Level1 | timeScale 0 |", played[4]);
		Assert.NotNull(Line(played[4], "ObjectivePanel"));
		Assert.Equal("  musicControl off", Line(played[4], "musicControl"));
		// Before okaybtn the time scale is 0 and the clock text is still empty.
		Assert.Equal("  secs \"\"", Line(played[4], "secs"));
		Assert.Null(Line(played[5], "ObjectivePanel"));
		// okaybtn runs one frame of 0.02 s: 60 − 0.02 = 59.98 reads 00:59:98.
		Assert.Equal("  mins \"00\"", Line(played[5], "mins"));
		Assert.Equal("  secs \"59\"", Line(played[5], "secs"));
		Assert.Equal("  MilliSecs \"98\"", Line(played[5], "MilliSecs"));
		// The 61 s wait runs past the 60 s clock and fails the level once; the next second adds no
		// second Failed.
		Assert.Single(played[6].Split('\n'), l => l == "ad: Failed");
		Assert.NotNull(Line(played[6], "LevelFailed"));
		Assert.Null(Line(played[6], "GamePlay"));
		Assert.Contains("timeScale 0 | volume 0 |", played[6]);
		Assert.DoesNotContain("ad: Failed", played[7]);
	}

	[Fact]
	public void CheckpointsInOrderLeadToTheGoalAndCompleteTheLevel()
	{
		var played = Play(ToLevel + "okaybtn\nenter Destination\nenter 2\nenter 1\nenter 2\nenter 3\nenter Destination\nwait 1.9\nwait 0.2\n");
		// Reaching the goal first is refused, and nothing is shown.
		Assert.Contains("all checkpoints not cleared\n", played[5]);
		Assert.Null(Line(played[5], "Pimage"));
		// Checkpoint 2 is still hidden, and GameObject.Find skips inactive objects, so Drive finds
		// nothing.
		Assert.EndsWith("nothing named 2 to enter here", played[6]);
		Assert.Null(Line(played[7], "1"));
		Assert.Equal("  2 at (10, 0, -20)", Line(played[7], "2"));
		// The arrow sits at the origin. Toward checkpoint 2 at (10, 0, −20) the direction is (10,
		// −20)/√500 ≈ (0.45, −0.89). Toward the goal at (−10, 0, −40) it is (−10, −40)/√1700 ≈
		// (−0.24, −0.97).
		Assert.Equal("  navigationArrow facing (0.45, 0, -0.89)", Line(played[7], "navigationArrow"));
		Assert.Equal("  navigationArrow facing (-0.45, 0, -0.89)", Line(played[8], "navigationArrow"));
		Assert.Equal("  navigationArrow facing (-0.24, 0, -0.97)", Line(played[9], "navigationArrow"));
		Assert.Contains("| Level Cleared 0", played[9]);
		Assert.NotNull(Line(played[10], "Pimage"));
		// Level1 has build index 2, so clearing it stores 2 + 1 = 3.
		Assert.Contains("| Level Cleared 3", played[10]);
		Assert.Null(Line(played[11], "LevelComplete"));
		// The complete overlay appears only after about 2 seconds: hidden at 1.9 s, shown at 2.1
		// s.
		Assert.NotNull(Line(played[12], "LevelComplete"));
		Assert.Null(Line(played[12], "GamePlay"));
		Assert.Contains("ad: Cleared\nad: ShowNativeBanner_Large 7\nad: ShowBanner 1\n", played[12]);
		Assert.Contains("timeScale 0 |", played[12]);
	}

	[Fact]
	public void ReplayingAnEarlierLevelKeepsLaterProgress()
	{
		PlayerPrefs.SetInt("Level Cleared", 5);
		var played = Play("Play\nLevel1\nNext\nwait 3.1\nokaybtn\nenter 1\nenter 2\nenter 3\nenter Destination\n");
		Assert.Contains("scene 2 Level1 |", played[4]);
		Assert.NotNull(Line(played[9], "Pimage"));
		// The stored 5 is above Level1's 3, so it stays 5.
		Assert.Contains("| Level Cleared 5", played[9]);
	}

	[Fact]
	public void ThirdEnemyHitFailsTheLevelAndPutsTheCarBack()
	{
		var played = Play(ToLevel + "okaybtn\nhit Wall\nhit Enemy\nhit Enemy\nhit Enemy\nwait 0.9\nwait 0.2\nescape\n");
		// The wall is Untagged, so hitting it leaves the count at 0.
		Assert.Equal("  CollisionCount \"0\"", Line(played[5], "CollisionCount"));
		Assert.Equal("  CollisionCount \"1\"", Line(played[6], "CollisionCount"));
		Assert.Equal("  CollisionCount \"3\"", Line(played[8], "CollisionCount"));
		Assert.Null(Line(played[9], "LevelFailed"));
		// The fail overlay shows between 0.9 s and 1.1 s after the third hit.
		Assert.NotNull(Line(played[10], "LevelFailed"));
		Assert.Equal("  Car at (-10, 0, 0)", Line(played[10], "Car"));
		// Drive moved the car onto the enemy at (20, 0, 20), where the particles' copy is placed,
		// and the car is back at its start.
		Assert.Equal("  deathParticles(Clone) at (20, 0, 20)", Line(played[10], "deathParticles(Clone)"));
		// Escape does not pause a failed level.
		Assert.Null(Line(played[11], "Paused"));
	}

	[Fact]
	public void PauseAndResumeOnlyDuringPlay()
	{
		var played = Play(ToLevel + "escape\nokaybtn\nescape\nescape\nPause\nResume\n");
		// Escape does nothing while the objective panel is up.
		Assert.Null(Line(played[4], "Paused"));
		Assert.NotNull(Line(played[6], "Paused"));
		Assert.Contains("timeScale 0 | volume 0 |", played[6]);
		Assert.Contains("ad: Paused\n", played[6]);
		Assert.Null(Line(played[7], "Paused"));
		Assert.Contains("ad: HideNativeBanner\nad: HideBanner\n", played[7]);
		Assert.Contains("timeScale 1 | volume 1 |", played[7]);
		Assert.NotNull(Line(played[8], "Paused"));
		Assert.Null(Line(played[8], "GamePlay"));
		Assert.Null(Line(played[9], "Paused"));
		Assert.NotNull(Line(played[9], "GamePlay"));
		Assert.Contains("timeScale 1 | volume 1 |", played[9]);
	}

	[Fact]
	public void OverlaysNavigateAndTheCarLoadsTheNextLevelOrQuits()
	{
		// Act reaches a script's public method whether or not its panel is shown. Restart, Next,
		// Home and NextLevel are therefore called directly, and only their results are checked.
		var played = Play(ToLevel + "okaybtn\nRestart\nNext\nNext\nwait 3.1\nHome\n" + ToLevel + "NextLevel\nQuit\nPlay\n");
		Assert.Contains("scene 2 Level1 | timeScale 0 |", played[5]);
		Assert.NotNull(Line(played[5], "ObjectivePanel"));
		Assert.Contains("scene 1 Level Selection |", played[6]);
		Assert.Contains("scene 0 mainmenu |", played[9]);
		Assert.Contains("scene 3 Level2 |", played[13]);
		Assert.EndsWith("Quit\nthe game has quit\n", played[14]);
		// Quit at [14] stops input, so the final Play is never read: 15 chunks.
		Assert.Equal(15, played.Length);
	}
}
