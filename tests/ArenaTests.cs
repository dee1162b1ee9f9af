/*
 * Each test drives the scene the player builds and reads what the stub engine prints, with the
 * server stub's clock fixed and the scores file and saved prefs reset. The constructor captures
 * that output and runs one frame so that Start fetches a server battle. It keeps that printout and
 * then clears the capture. Most tests then swap in a hand-made battle through Arena.InitBattle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the scene as the player builds it, stepping the frames by hand and reading the printed screen.
/// </summary>
public class ArenaTests {
	private readonly StringWriter screen = new StringWriter();
	private readonly Arena arena;
	private readonly string startScreen;

	public ArenaTests() {
		Console.SetOut(screen);
		// Removing the scores file keeps rankings from earlier runs out of GetResults.
		File.Delete("Scores.txt");
		// Sound_Effects 0 keeps sounds from printing unless a test sets 2, and an empty PlayerName
		// stops a saved name from marking a row as ours.
		PlayerPrefs.SetString("Sound_Effects", "0");
		PlayerPrefs.SetString("PlayerName", "");
		// 10 s into a round: 110 s left to answer.
		GameServer.Clock = () => DateTime.UnixEpoch.AddSeconds(165 * 10000000.0 + 10);
		Player.BuildScene();
		arena = Scene.Find<Arena>();
		// The half-second frame runs Start, which requests the server's battle: 110 s less 0.5 s
		// leaves 109.5, shown as 1:49.
		Scene.Frame(0.5f);
		startScreen = Screen;
		screen.GetStringBuilder().Clear();
	}

	private static CognifightData Battle(float timeLeft, int count) {
		List<CognifightsQuestion> questions = new List<CognifightsQuestion>();
		for (int i = 0; i < count; i++) {
			// Every answer is 12, and question 2 is the only option question, with options 11 and
			// 12 in that order.
			questions.Add(new CognifightsQuestion { Question = "Q" + i, Answer = "12", AnswerType = i == 2 ? 1 : 0, Options = new List<string> { "11", "12" } });
		}
		return new CognifightData { QuizList = new List<CognifightQuiz> { new CognifightQuiz { QuizID = 7, TimeLeft = timeLeft, CognifightsQuestionsList = questions } } };
	}

	/// <summary>
	/// One frame a key; '\n' is Enter and '\b' Backspace.
	/// </summary>
	private void Type(string keys) {
		foreach (char key in keys) {
			// Digits map by offset, so '7' gives Alpha0 + 7; each key gets a zero-length frame, so
			// typing never moves the clock.
			Scene.Frame(0f, key == '\n' ? KeyCode.Return : key == '\b' ? KeyCode.Backspace : KeyCode.Alpha0 + (key - '0'));
		}
	}

	private string Screen {
		get { return screen.ToString(); }
	}

	[Fact]
	public void StartRequestsABattleAndTheRoundBegins() {
		Assert.Contains("questionsLeftText: 1/100", startScreen);
		Assert.Contains("timeLeftText: 1:49", startScreen);
	}

	[Fact]
	public void ShortListIsRefusedAndANegativeTimeWaitsForTheNextRound() {
		arena.InitBattle(Battle(100f, 97));
		Assert.DoesNotContain("1/97", Screen);
		Assert.Equal(110f, arena.TimeLeft);

		arena.InitBattle(Battle(-10f, 100));
		Assert.Contains("WaitingPanel shown", Screen);
		// TimeLeft -10 is 10 s into the 45 s results part, so the wait is 35 s, and a 35.1 s frame
		// ends it.
		Assert.Equal(35f, arena.TimeLeft);
		Scene.Frame(35.1f);
		Assert.Contains("WaitingPanel hidden", Screen);
		Assert.Contains("Requesting Next Game....", Screen);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsAndClampsAtZero() {
		arena.InitBattle(Battle(75.4f, 100));
		Scene.Frame(0f);
		Assert.Contains("timeLeftText: 1:15", Screen);
		// 75.4 s floors to 75 s, shown as 1:15; an 80 s frame takes the time below zero, yet the
		// display stops at 0:00.
		Scene.Frame(80f);
		Assert.Contains("timeLeftText: 0:00", Screen);
	}

	[Fact]
	public void SoundsPlayOnlyWithSoundEffectsTwo() {
		arena.InitBattle(Battle(7f, 100));
		arena.Click();
		Scene.Frame(0.1f);
		Assert.DoesNotContain("sound:", Screen);

		PlayerPrefs.SetString("Sound_Effects", "2");
		arena.Click();
		Assert.Contains("sound: audioClick", Screen);
		Scene.Frame(0.1f);
		Scene.Frame(0.1f);
		// Two parts from the split means audioClock printed exactly once over both frames.
		Assert.Equal(2, Screen.Split("sound: audioClock").Length);
	}

	[Fact]
	public void TimeAwayIsTakenOffOnResume() {
		arena.InitBattle(Battle(100f, 100));
		Scene.Pause(true);
		// Moving the pause time 30 s back counts as 30 s away: 100 - 30 = 70, less the real time
		// the test itself takes.
		arena.pausedAt = arena.pausedAt.AddSeconds(-30);
		Scene.Pause(false);
		Assert.InRange(arena.TimeLeft, 69.5f, 70f);
	}

	[Fact]
	public void SavedNameIsFilledInAtAwake() {
		PlayerPrefs.SetString("PlayerName", "alice");
		Player.BuildScene();
		Assert.Equal("alice", Scene.Get<InputField>(Scene.Find<Arena>(), "nameInput").text);
	}

	[Fact]
	public void TypedAnswersAreCheckedCountedAndStored() {
		CognifightData battle = Battle(100f, 100);
		arena.InitBattle(battle);
		// Keys 1 and 3 show 13, Backspace leaves 1, 2 makes 12 and Enter submits it, so the first
		// question counts as right.
		Type("13\b2\n");
		Assert.Contains("answerText: 13", Screen);
		Assert.Equal(1, arena.GetCurrent("correct"));
		Assert.Equal("12", battle.QuizList[0].CognifightsQuestionsList[0].YourAnswer);

		Type("5\n");
		Assert.Equal(1, arena.GetCurrent("incorrect"));
		Assert.Contains("lastCorrectValue: 12", Screen);
		Assert.Equal("5", battle.QuizList[0].CognifightsQuestionsList[1].YourAnswer);
	}

	[Fact]
	public void ChosenOptionIsSubmittedAndASkipKeepsTheStreak() {
		arena.InitBattle(Battle(100f, 100));
		Type("12\n");
		// The test expects a skip not to add to skipped; question 2 then has two options, so
		// option text 2 is hidden.
		arena.Skip();
		Assert.Equal(0, arena.GetCurrent("skipped"));
		Assert.Contains("optionTexts[1]: 12", Screen);
		Assert.Contains("optionTexts[2] hidden", Screen);
		Scene.Send(Scene.Find<OptionsInput>(), "Choose", 1);
		Assert.Equal(2, arena.GetCurrent("correct"));
		Assert.Contains("rowImages[1]: spriteFilled", Screen);
	}

	[Fact]
	public void FifthRightAnswerInARowCountsAStreakAndClearsThePips() {
		arena.InitBattle(Battle(100f, 100));
		Type("12\n12\n");
		// Right, right, skip, then three rights make five right in a row across the skip, which
		// the test expects to count as one streak.
		arena.Skip();
		Type("12\n12\n12\n");
		Assert.Equal(1, arena.GetCurrent("streaks"));
		Assert.Contains("filledImage: RGBA(1.000, 1.000, 1.000, 1.000)", Screen);
		Assert.True(Screen.LastIndexOf("rowImages[0]: spriteBlank") > Screen.LastIndexOf("rowImages[3]: spriteFilled"));
	}

	[Fact]
	public void LastQuestionShowsTheOutOfQuestionsPanel() {
		arena.InitBattle(Battle(100f, 98));
		for (int i = 0; i < 97; i++) {
			arena.Skip();
		}
		Assert.DoesNotContain("OutOfQuestionsPanel shown", Screen);
		arena.Skip();
		Assert.Contains("OutOfQuestionsPanel shown", Screen);
	}

	[Fact]
	public void RoundEndPostsTheScoreThenShowsRankedResultsThenRequestsTheNextBattle() {
		Scene.Get<InputField>(arena, "nameInput").text = "bob";
		// amy scores 10*5 + 50*1 - 0 = 100 in round 7, above the 10 that bob later gets for one
		// right answer.
		GameServer.PostScore(7, "amy", 5, 0, 1);
		arena.InitBattle(Battle(1f, 99));
		Type("12\n");
		Scene.Frame(1f);
		Assert.Contains("ScorePanel shown", Screen);
		Assert.Contains("correctText: 1", Screen);
		Assert.Contains("ad: interstitial shown", Screen);
		Assert.Equal("bob", PlayerPrefs.GetString("PlayerName"));

		// The test expects amy placed 1 and bob 2 after 10.1 s more, with bob's row coloured
		// because the saved name is bob.
		Scene.Frame(10.1f);
		string table = Screen.Substring(Screen.IndexOf("PlacementText: 1"));
		Assert.True(table.IndexOf("NameText: amy") < table.IndexOf("PlacementText: 2"));
		Assert.True(table.IndexOf("NameText: bob") < table.IndexOf("RowBackgroundImage: RGBA(1.000, 0.800, 0.200, 1.000)"));
		Assert.Contains("RightText: 1", table);

		Scene.Frame(36f);
		Assert.Contains("ScorePanel hidden", Screen);
		Assert.Contains("questionsLeftText: 1/100", Screen);
	}

	[Fact]
	public void CountryWithNoFlagKeepsTheFlagShown() {
		ScoreReviewPanel panel = Scene.Find<ScoreReviewPanel>();
		ScoreReviewRow row = Scene.Get<ScoreReviewRow[]>(panel, "rows")[0];
		row.Setup(panel, new CognifightResult { CountryCode = "US", PlayerName = "amy" }, 1, 1, false);
		// The test expects an image for us under Resources and none for zz; a missing flag is
		// reported and the last flag stays.
		row.Setup(panel, new CognifightResult { CountryCode = "ZZ", PlayerName = "amy" }, 1, 1, false);
		Assert.Contains("Flag is null", Screen);
		Assert.Equal("CountryCodes/us", Scene.Get<Image>(row, "FlagImage").overrideSprite.name);
	}
}
