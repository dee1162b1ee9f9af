using System.Collections.Generic;

/// <summary>
/// A battle as the game's server sends it; Arena plays its first quiz.
/// </summary>
public class CognifightData {
	public List<CognifightQuiz> QuizList;
}

public class CognifightQuiz {
	public int QuizID;
	/// <summary>
	/// Seconds left in the round; negative between rounds.
	/// </summary>
	public float TimeLeft;
	public List<CognifightsQuestion> CognifightsQuestionsList;
}

public class CognifightsQuestion {
	public string Question;
	/// <summary>
	/// 0 is answered on the number pad, 1 by choosing one of Options.
	/// </summary>
	public int AnswerType;
	public string Answer;
	public List<string> Options;
	public string YourAnswer;
}

public class CognifightResultsData {
	public List<CognifightResult> Results;
}

public class CognifightResult {
	public string PlayerName;
	public string CountryCode;
	public int Correct;
	public int InCorrect;
	public int Streaks;
	public int Score;
}
