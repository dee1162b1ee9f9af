/*
 * Runs one timed quiz round in the arena. InitBattle either starts play from the first quiz's
 * question list or shows a waiting countdown. SetupQuestion, Submit, Skip and NextQuestion then
 * walk OnQuestion through that list while counting results, and Update drives the shared TimeLeft
 * clock. When the clock runs out during play, Update posts the score, gives the score panel 46
 * seconds, asks for results once the clock drops below 36, and then requests the next battle
 * through gameController. ScoreStreaksUI calls back into AddScoreStreak, and LoadResults passes
 * returned results to the score panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Arena : MonoBehaviour {

	[SerializeField]
	private GameController gameController;
	[SerializeField]
	private Text timeLeftText;
	[SerializeField]
	private Text questionsLeftText;
	[SerializeField]
	private Text questionText;
	[SerializeField]
	private Text answerText;
	[SerializeField]
	private Text lastCorrectValue;
	[SerializeField]
	private Image lastCorrectImg;
	[SerializeField]
	private Image lastInCorrectImg;
	[SerializeField]
	private ScorePanel scorePanel;
	[SerializeField]
	private Button zeroInputButton;
	[SerializeField]
	private InputField nameInput;
	[SerializeField]
	private ScoreStreaksUI scoreStreaksUI;
	[SerializeField]
	private GameObject OutOfQuestionsPanel;
	[SerializeField]
	private GameObject WaitingPanel;
	[SerializeField]
	private AudioSource audioCorrect;
	[SerializeField]
	private AudioSource audioWrong;
	[SerializeField]
	private AudioSource audioClick;
	[SerializeField]
	private AudioSource audioClock;
	[SerializeField]
	private AudioSource audioBell1;
	[SerializeField]
	private AudioSource audioBell2;
	[SerializeField]
	private NumbersInput numbersInput;
	[SerializeField]
	private OptionsInput optionsInput;


	/// <summary>
	/// Wall-clock time of the last pause; it stays at the default until the app has been paused
	/// once.
	/// </summary>
	public DateTime pausedAt;

	private CognifightData cognifightData;

	/// <summary>
	/// Index into QuizList[0].CognifightsQuestionsList of the question now shown; it can equal the
	/// list count once every question is used.
	/// </summary>
	private int OnQuestion;
	/// <summary>
	/// True while questions are being answered; keyboard input and end-of-round score posting in
	/// Update only run then.
	/// </summary>
	private bool activeGame;
	/// <summary>
	/// Set when the score is posted, so that Update requests results exactly once during the score
	/// phase.
	/// </summary>
	private bool waitingForResults;

	private int correct;
	private int wrong;
	private int skipped;
	private int completed;
	private int streaks;

	/// <summary>
	/// Seconds on the round clock, counted down each frame; also reused for the waiting countdown
	/// and the post-round score phase.
	/// </summary>
	public float TimeLeft = 120;

	/// <summary>
	/// Prefills the name field with the saved PlayerName, and leaves it as set in the scene when
	/// none is stored.
	/// </summary>
	void Awake() {
		string text = PlayerPrefs.GetString("PlayerName");
		
		if (text != string.Empty) {
			nameInput.text = text;
		}

		Debug.Log("Awake");
	}

	/// <summary>
	/// Maps a stat name to its counter; only "correct", "incorrect" and "streaks" are known, and
	/// any other name returns 0.
	/// </summary>
	public int GetCurrent(string name) {
		if (name.Equals("correct")) {
			return correct;
		} else if (name.Equals("incorrect")) {
			return wrong;
		} else if (name.Equals("streaks")) {
			return streaks;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Keeps the round clock in step with real time: on resume, the seconds spent paused are taken
	/// off TimeLeft, e.g. a 30 s pause at 80 s left resumes at 50 s.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (pause) {
			pausedAt = DateTime.Now;
		} else if (pausedAt != default(DateTime)) {
			//app resume
			TimeLeft -= (float)DateTime.Now.Subtract(pausedAt).TotalSeconds;
		}
	}

    /// <summary>
    /// Starts play only when the first quiz's TimeLeft is not negative and the quiz holds at least
    /// 98 questions; with fewer, it asks gameController for another battle instead. A negative
    /// TimeLeft shows the waiting panel and sets the clock so that Update requests a battle when it
    /// reaches zero.
    /// </summary>
    public void InitBattle(CognifightData battleData)
    {
        scoreStreaksUI.ResetScore();
        
		if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
			audioBell1.Play();
		}
        
		if (battleData.QuizList[0].TimeLeft >= 0) {
            if (battleData.QuizList[0].CognifightsQuestionsList.Count < 98) {
                gameController.RequestBattle();
            } else {
                streaks = 0;
                correct = 0;
                wrong = 0;
                skipped = 0;
                completed = 0;
                OnQuestion = 0;
                // Must be stored before SetupQuestion, which reads the question list from it.
                cognifightData = battleData;
                SetupQuestion(OnQuestion);
                TimeLeft = battleData.QuizList[0].TimeLeft;
                Debug.Log("Time:" + battleData.QuizList[0].TimeLeft);
                this.activeGame = true;
            }
        } else {
            activeGame = false;
            WaitingPanel.SetActive(true);
            // Works out to 45 + TimeLeft, e.g. -10 gives 35 seconds of waiting.
            TimeLeft = 45 - battleData.QuizList[0].TimeLeft * -1;
            return;
        }
       
    }

	public void AddScoreStreak() {
		streaks++;
	}

	public void Click() {
		
		if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
		  audioClick.Play();
		}
        
    }

	/// <summary>
	/// Hides both input widgets, then shows the one matching AnswerType (0 numeric, 1 options); any
	/// other type leaves neither visible. The counter shows OnQuestion + 1, so the first question
	/// reads "1/N", and clearing answerText keeps the previous answer from being submitted again.
	/// </summary>
	void SetupQuestion(int q) {
		OutOfQuestionsPanel.SetActive(false);
        
		numbersInput.gameObject.SetActive(false);
        
		optionsInput.gameObject.SetActive(false);
		
		questionsLeftText.text = (OnQuestion + 1) + "/" + cognifightData.QuizList[0].CognifightsQuestionsList.Count;
        
		CognifightsQuestion cognifightsQuestion = cognifightData.QuizList[0].CognifightsQuestionsList[q];

		questionText.text = cognifightsQuestion.Question;

		switch (cognifightsQuestion.AnswerType) {
			case 0:
				numbersInput.Clear();
				numbersInput.gameObject.SetActive(true);

				break;
			case 1:
				optionsInput.gameObject.SetActive(true);
				optionsInput.Setup(cognifightsQuestion);
				break;
		}

		answerText.text = string.Empty;
	}


	/// <summary>
	/// Passes the results together with the played quiz, whose questions carry the answers Submit
	/// stored in YourAnswer.
	/// </summary>
	public void LoadResults(CognifightResultsData resultsData) {
		scorePanel.LoadResults(resultsData, cognifightData.QuizList[0]);
		if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
			audioBell1.Play();
		}
	}

	void Update () {

		// The three feedback markers fade from full alpha to zero in four seconds (0.25 per
		// second), and their colour is reset to white each frame.
		if (lastCorrectImg.color.a > 0f) {
			lastCorrectImg.color = new Color(1f, 1f, 1f, lastCorrectImg.color.a - Time.deltaTime * 0.25f);
		}

		if (lastInCorrectImg.color.a > 0f) {
			lastInCorrectImg.color = new Color(1f, 1f, 1f, lastInCorrectImg.color.a - Time.deltaTime * 0.25f);
		}

		if (lastCorrectValue.color.a > 0f) {
			lastCorrectValue.color = new Color(1f, 1f, 1f, lastCorrectValue.color.a - Time.deltaTime * 0.25f);
		}
		

		TimeLeft -= Time.deltaTime;

		// E.g. 125.3 gives 2 and 5, shown as "2:05"; once TimeLeft goes negative, Floor gives -1
		// and the display holds at "0:00".
		int minutes = (int)Mathf.Floor(TimeLeft / 60);
		int seconds = (int)(TimeLeft % 60);
		

		if (seconds > 59) {
			seconds = 59;
		}

		if (minutes < 0) {
			minutes = 0;
			seconds = 0;
		}

		string minutesString = minutes.ToString();
		string secondsString = seconds.ToString();


		// The ticking clip starts 9 - TimeLeft seconds in, so a clip started late, say at 6 s
		// left, begins 3 s in and still ends with the round.
		if(TimeLeft < 9 && TimeLeft > 1 && activeGame && !audioClock.isPlaying) {
			if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
				audioClock.time = 9 - TimeLeft;
				audioClock.Play();
			}
		}

		if (seconds < 10) {
			secondsString = "0" + secondsString;
		}

		// The clock was set to 46 when the score was posted, so results are requested about 10 s
		// later.
		if (waitingForResults) {
			if(TimeLeft < 36) {
				waitingForResults = false;
				gameController.RequestResults(cognifightData.QuizList[0].QuizID);
			}
		}

		timeLeftText.text = minutesString + ":" + secondsString;

		if(activeGame) {

			// The first time the clock runs out, the score panel is hidden, so the score is posted
			// and a 46 s results phase begins. When that phase runs out the panel is visible, so
			// the arena resets and requests the next battle.
			if(TimeLeft <= 0) {

				if(!scorePanel.gameObject.activeInHierarchy) {
					
					if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
						audioBell2.Play();
					}

					scorePanel.gameObject.SetActive(true);
					scorePanel.Score(correct, wrong, skipped, streaks, completed, 0);
				
					gameController.PostScore(cognifightData.QuizList[0].QuizID, correct, wrong, skipped, streaks, nameInput.text);
					gameController.ShowTopBanner();
					
					TimeLeft = 46;
					
					waitingForResults = true;
					gameController.ShowInterstitial();
				}else {
					
					activeGame = false;
					waitingForResults = false;
					
					TimeLeft = 120;

					timeLeftText.text = "-:--";


					questionText.text = "Requesting Next Game....";


					gameController.RequestBattle();


					scorePanel.gameObject.SetActive(false);
				}
			}
			
			// Hardware keys feed the numeric input only during play; Enter submits and Backspace
			// removes a character.
			if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0)) {
				numbersInput.AddChars("0");
			}

			if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1)) {
				numbersInput.AddChars("1");
			}

			if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2)) {
				numbersInput.AddChars("2");
			}

			if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3)) {
				numbersInput.AddChars("3");
			}

			if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4)) {
				numbersInput.AddChars("4");
			}

			if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5)) {
				numbersInput.AddChars("5");
			}

			if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6)) {
				numbersInput.AddChars("6");
			}

			if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7)) {
				numbersInput.AddChars("7");
			}

			if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8)) {
				numbersInput.AddChars("8");
			}

			if (Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9)) {
				numbersInput.AddChars("9");
			}

			if (Input.GetKeyDown(KeyCode.Minus)) {
				numbersInput.AddChars("-");
			}

			if (Input.GetKeyDown(KeyCode.Period)) {
				numbersInput.AddChars(".");
			}
            
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
				Submit();
			}

			if (Input.GetKeyDown(KeyCode.Backspace)) {
				numbersInput.RemoveChar();
			}
		} else if(TimeLeft <= 0) {

			// Ends the waiting countdown set by InitBattle and asks for a battle.
			WaitingPanel.SetActive(false);
			activeGame = false;
			waitingForResults = false;
			TimeLeft = 120;
			timeLeftText.text = "-:--";
			questionText.text = "Requesting Next Game....";
			gameController.RequestBattle();
			scorePanel.gameObject.SetActive(false);

		}

	}

	/// <summary>
	/// Returns early once every question is used, so the list is never indexed past its end. An
	/// answer is right only on an exact string match of answerText with the stored Answer. A wrong
	/// answer resets the streak UI and shows the correct answer, which then fades in Update.
	/// </summary>
	public void Submit() {
		if (OnQuestion >= cognifightData.QuizList[0].CognifightsQuestionsList.Count) {
			return;
		}
		zeroInputButton.Select();
		if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
			audioClick.Play();
		}

		CognifightsQuestion cognifightsQuestion = cognifightData.QuizList[0].CognifightsQuestionsList[OnQuestion];

		bool correctAnswer = answerText.text.Equals(cognifightsQuestion.Answer);

		if (correctAnswer) {
			lastCorrectImg.color = new Color(1f, 1f, 1f, 1f);
			correct ++;
			scoreStreaksUI.AddScore();

			if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
				audioCorrect.Play();
			}

		} else {
			scoreStreaksUI.ResetScore();
			lastInCorrectImg.color = new Color(1f, 1f, 1f, 1f);
			lastCorrectValue.color = new Color(1f, 1f, 1f, 1f);

			lastCorrectValue.text = cognifightsQuestion.Answer;

			if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
				audioWrong.Play();
			}

			wrong ++;
		}

		// Records the given answer on the quiz data that LoadResults later passes to the score
		// panel.
		cognifightData.QuizList[0].CognifightsQuestionsList[OnQuestion].YourAnswer = answerText.text;

		completed ++;

		NextQuestion();
	}

	/// <summary>
	/// Counts a skip without touching the streak UI, so a running streak carries on.
	/// </summary>
	public void Skip() {
		skipped ++;
		NextQuestion();
	}

	/// <summary>
	/// Past the last question it shows the out-of-questions panel, and the clock keeps running
	/// until the round ends.
	/// </summary>
	void NextQuestion() {

		OnQuestion ++;

		if (OnQuestion < cognifightData.QuizList[0].CognifightsQuestionsList.Count) {
			SetupQuestion(OnQuestion);
		} else {
			OutOfQuestionsPanel.SetActive(true);
		}
	}

	/// <summary>
	/// answerText is the value Submit compares against the stored answer.
	/// </summary>
	public void SetAnswer(string s) {
		answerText.text = s;
	}

}
