/*
 * Fills the end-of-round panel. Score writes the six counts it is given, each as a plain ToString,
 * into its own Text. LoadResults passes the results on to ScoreReviewPanel, which fills its rows.
 * The Text and panel references come from the scene's serialized fields, and nothing here shows or
 * hides the panel itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown at the round's end with the player's counts, then with the round's ranked results.
/// </summary>
public class ScorePanel : MonoBehaviour {
	[SerializeField]
	private Text correctText;
	[SerializeField]
	private Text wrongText;
	[SerializeField]
	private Text skippedText;
	[SerializeField]
	private Text streaksText;
	[SerializeField]
	private Text completedText;
	[SerializeField]
	private Text scoreText;
	[SerializeField]
	private ScoreReviewPanel scoreReviewPanel;

	public void Score(int correct, int wrong, int skipped, int streaks, int completed, int score) {
		correctText.text = correct.ToString();
		wrongText.text = wrong.ToString();
		skippedText.text = skipped.ToString();
		streaksText.text = streaks.ToString();
		completedText.text = completed.ToString();
		scoreText.text = score.ToString();
	}

	public void LoadResults(CognifightResultsData resultsData, CognifightQuiz quiz) {
		scoreReviewPanel.LoadResults(resultsData);
	}
}
