using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scripts through the player's levels and commands, from no saved settings and time
/// scale 1, and reads what they leave: objects, texts, the level loaded, saved settings, output.
/// </summary>
public class GameTests {
	readonly StringWriter printed = new StringWriter();

	public GameTests() {
		File.Delete("PlayerPrefs.txt");
		Time.timeScale = 1;
		Console.SetOut(printed);
		Player.Start();
	}

	static void Play(params string[] commands) {
		foreach (var command in commands) Player.Run(command);
	}

	static void StartRound() { Play("click 0 100", "wait 4"); }

	static void Drag(string piece, float x, float y) {
		var from = At(piece);
		Play(FormattableString.Invariant($"down {from.x} {from.y}"), FormattableString.Invariant($"move {x} {y}"), "up");
	}

	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	static string Text(GameObject go) { return ((exSpriteFont)go.GetComponent(typeof(exSpriteFont))).text; }

	static string Text(string name) { return Text(GameObject.Find(name)); }

	string[] Levels { get { return printed.ToString().Split('\n').Where(line => line.StartsWith("level ")).ToArray(); } }

	string Level { get { return Levels.Last().Substring(6); } }

	void ShowsHintBlinksAndLoses(string hint, string blinking) {
		Assert.Equal(0, At(hint).x);
		Play("wait 0.1");
		Assert.True(GameObject.Find(blinking).transform.localScale.x < 1);
		Play("wait 2");
		Assert.Equal("GameOver", Level);
		Assert.Equal("---", Text("Score"));
	}

	[Fact]
	public void MenuButtonsLoadTheirLevels() {
		Play("click 0 -50");
		Assert.Equal("HighScore", Level);
		Play("click 0 -300", "click 0 -200");
		Assert.Equal("Help", Level);
		Play("click 0 -300");
		Assert.Equal("Home", Level);
		StartRound();
		Assert.Equal("Game", Level);
		Drag("2", 0, -450);
		Play("wait 2.1", "click 0 -100");
		Assert.Equal("Game", Level);
	}

	[Fact]
	public void MoreGamesAndAdWallAreHandedOnAndWorldRankingDoesNothing() {
		Play("click -200 -400", "click 200 -400", "click 0 -550");
		Assert.Contains("open market://search?q=pub:", printed.ToString());
		Assert.Matches(@"android \S+\.show", printed.ToString());
		Assert.Single(Levels);
	}

	[Fact]
	public void SoundToggleSwapsTheButtonsAndTheNextRoundKeepsIt() {
		Play("click 0 100", "click 300 560");
		Assert.Equal((400f, 300f), (At("button_sound_on").x, At("button_sound_off").x));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
		Play("click 300 560");
		Assert.Equal((300f, 400f), (At("button_sound_on").x, At("button_sound_off").x));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));
		Play("click 300 560");
		Player.Start();
		Play("click 0 100");
		Assert.Equal((400f, 300f), (At("button_sound_on").x, At("button_sound_off").x));
	}

	[Fact]
	public void RoundDealsTwelvePiecesOnTheGridAndCountsDown() {
		Play("click 0 100");
		var grid = from i in Enumerable.Range(0, 4) from j in Enumerable.Range(0, 3) select (i * 230f - 350, j * 250f - 250);
		var pieces = Enumerable.Range(1, 12).Select(n => GameObject.Find("" + n));
		Assert.Equal(grid.OrderBy(p => p), pieces.Select(go => (go.transform.position.x, go.transform.position.y)).OrderBy(p => p));
		Assert.All(pieces, go => Assert.Equal(go.name, Text(go.transform.Find("Number").gameObject)));
		Func<string> countdown = () => string.Concat("123".Where(n => GameObject.Find("Countdown" + n)));
		Assert.Equal("3", countdown());
		Play("wait 1.6");
		Assert.Equal("2", countdown());
		Play("wait 1");
		Assert.Equal("1", countdown());
		Assert.Equal(0, At("BackgroundCountdown").x);
		Assert.Equal("", Text("Score"));
		Play("wait 1");
		Assert.Equal(10000, At("BackgroundCountdown").x);
		Assert.NotEqual("", Text("Score"));
	}

	[Fact]
	public void ClockRunsStandsWhilePausedAndRunsOn() {
		StartRound();
		Play("wait 1");
		Assert.Matches(@"^\d+\.\d\d秒$", Text("Score"));
		Assert.InRange(double.Parse(Text("Score").TrimEnd('秒')), 1.4, 1.6);
		Play("click -300 560");
		var paused = Text("Score");
		Assert.Equal(0, At("Background").x);
		Play("wait 1");
		Assert.Equal(paused, Text("Score"));
		Play("click 0 100", "wait 0.5");
		Assert.Equal(10000, At("Background").x);
		Assert.InRange(double.Parse(Text("Score").TrimEnd('秒')) - double.Parse(paused.TrimEnd('秒')), 0.4, 0.6);
		Play("click -300 560", "click 0 -100");
		Assert.Equal("Home", Level);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PieceFollowsThePointerOnEachAxisInsideItsBounds() {
		Play("click 0 100");
		var dealt = At("1");
		Drag("1", 0, 125);
		Assert.Equal(dealt, At("1"));
		Play("wait 4");
		Drag("1", 0, 125);
		Assert.Equal((0f, 125f), (At("1").x, At("1").y));
		Play("down 0 125", "move 500 -125");
		Assert.Equal((0f, -125f), (At("1").x, At("1").y));
		Play("move -60 300", "up");
		Assert.Equal((-60f, -125f), (At("1").x, At("1").y));
	}

	[Fact]
	public void NextPieceGoesIntoTheBinAndOneOutOfTurnLoses() {
		StartRound();
		Drag("1", 0, -450);
		Assert.Null(GameObject.Find("1"));
		Assert.Equal(2, GameController.nextNumber);
		Assert.Contains("sound trash", printed.ToString());
		Drag("3", 0, -450);
		ShowsHintBlinksAndLoses("Help1", "Trash");
		Assert.False(PlayerPrefs.HasKey("HighScores"));
	}

	[Fact]
	public void PieceDroppedOnAnotherLoses() {
		StartRound();
		Drag("1", At("2").x, At("2").y);
		ShowsHintBlinksAndLoses("Help2", "2");
	}

	[Fact]
	public void TwelvePiecesInTurnWinAndSaveTheTime() {
		StartRound();
		for (var n = 1; n <= 12; n++) Drag("" + n, 0, -450);
		Assert.Equal("GameOver", Level);
		Assert.InRange(GameController.time, 1.1, 1.3);
		Assert.Equal(string.Format("{0:0.00}秒", GameController.time), Text("Score"));
		Assert.Equal(1, HighScoreLib.CheckRankIn(GameController.time + "", 5));
	}

	[Fact]
	public void HighScoreListShowsTheBestTimesFastestFirst() {
		HighScoreLib.SaveHighScore("20.5", 5);
		HighScoreLib.SaveHighScore("12.25", 5);
		Play("click 0 -50");
		Assert.Equal(new[] { "12.25秒", "20.50秒", "---", "---", "---" }, Enumerable.Range(1, 5).Select(i => Text("ScoreNum" + i)));
	}

	[Fact]
	public void RankingCallsFindASavedTimeAndNameItsPlace() {
		foreach (var time in new[] { "15", "12.3", "18", "20" }) HighScoreLib.SaveHighScore(time, 5);
		Assert.Equal(1, HighScoreLib.CheckRankIn("12.30", 5));
		Assert.Equal(0, HighScoreLib.CheckRankIn("13", 5));
		Assert.Equal(new[] { "1st", "2nd", "3rd", "4th", "" }, new[] { "12.3", "15", "18", "20", "13" }.Select(time => HighScoreLib.NewRecordText(time, 5)));
		Assert.Equal("", HighScoreLib.NewRecordText("99999999", 5));
	}

	[Fact]
	public void TopFiveKeepsItsSizeDropsTheSlowestAndNeverTheLostMarker() {
		HighScoreLib.SaveHighScore("99999999", 5);
		Assert.False(PlayerPrefs.HasKey("HighScores"));
		foreach (var time in new[] { "10", "9", "8", "7", "6", "11" }) HighScoreLib.SaveHighScore(time, 5);
		Assert.Equal(5, PlayerPrefs.GetString("HighScores").Split('|').Length);
		Assert.Equal(5, HighScoreLib.CheckRankIn("10", 5));
		Assert.Equal(0, HighScoreLib.CheckRankIn("11", 5));
	}

	[Fact]
	public void PressOnNothingLoadsAndMovesNothing() {
		Play("click 0 400");
		Assert.Single(Levels);
		StartRound();
		Drag("1", 0, 125);
		Play("down 0 -125", "move -60 -125", "up");
		Assert.Equal((0f, 125f), (At("1").x, At("1").y));
	}
}
