// Stand-in for the game's server, which cannot be reached here. Rounds run on a fixed clock: 120 s
// of answering, then 45 s of results. QuizID is the round's number and TimeLeft the seconds left to
// answer in it, negative in the results part. A round's 100 questions are made from its number, so
// all its players get the same ones. Posted scores are kept in Scores.txt in the working folder,
// with the country of the machine's region. A score is 10 for each right answer and 50 for each
// streak, less 5 for each wrong one; results come with the highest score first.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public static class GameServer {
	private const int AnsweringSeconds = 120;
	private const int RoundSeconds = 165;
	private const string ScoresFile = "Scores.txt";

	public static Func<DateTime> Clock = () => DateTime.UtcNow;

	public static CognifightData GetBattle() {
		double seconds = (Clock() - DateTime.UnixEpoch).TotalSeconds;
		int round = (int)(seconds / RoundSeconds);
		Random random = new Random(round);
		List<CognifightsQuestion> questions = new List<CognifightsQuestion>();
		for (int i = 0; i < 100; i++) {
			int a = random.Next(1, 50);
			int b = random.Next(1, 20);
			int op = random.Next(4);
			decimal answer = new decimal[] { a + b, a - b, a * b, a / 2m }[op];
			CognifightsQuestion question = new CognifightsQuestion {
				Question = a + new[] { " + " + b, " - " + b, " x " + b, " / 2" }[op],
				Answer = answer.ToString(CultureInfo.InvariantCulture),
				AnswerType = i % 4 == 3 ? 1 : 0,
				Options = new List<string>()
			};
			int right = random.Next(4);
			for (int j = 0; question.AnswerType == 1 && j < 4; j++) {
				question.Options.Add((answer + (j - right) * b).ToString(CultureInfo.InvariantCulture));
			}
			questions.Add(question);
		}
		CognifightQuiz quiz = new CognifightQuiz {
			QuizID = round,
			TimeLeft = (float)(AnsweringSeconds - (seconds - (double)round * RoundSeconds)),
			CognifightsQuestionsList = questions
		};
		return new CognifightData { QuizList = new List<CognifightQuiz> { quiz } };
	}

	public static void PostScore(int quizID, string playerName, int correct, int wrong, int streaks) {
		int score = 10 * correct + 50 * streaks - 5 * wrong;
		File.AppendAllLines(ScoresFile, new[] { string.Join("\t", quizID, RegionInfo.CurrentRegion.TwoLetterISORegionName, correct, wrong, streaks, score, playerName) });
	}

	public static CognifightResultsData GetResults(int quizID) {
		List<CognifightResult> results = new List<CognifightResult>();
		foreach (string line in File.Exists(ScoresFile) ? File.ReadAllLines(ScoresFile) : new string[0]) {
			string[] fields = line.Split('\t', 7);
			if (fields[0] == quizID.ToString()) {
				results.Add(new CognifightResult {
					CountryCode = fields[1],
					Correct = int.Parse(fields[2]),
					InCorrect = int.Parse(fields[3]),
					Streaks = int.Parse(fields[4]),
					Score = int.Parse(fields[5]),
					PlayerName = fields[6]
				});
			}
		}
		return new CognifightResultsData { Results = results.OrderByDescending(result => result.Score).ToList() };
	}
}
