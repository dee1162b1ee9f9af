using UnityEngine;

/// <summary>
/// The ranked results table: one row for each result, in the server's order.
/// </summary>
public class ScoreReviewPanel : MonoBehaviour {
	[SerializeField]
	private ScoreReviewRow[] rows;

	/// <summary>
	/// Placement counts from 1; the row whose name is the saved PlayerName is ours.
	/// </summary>
	public void LoadResults(CognifightResultsData resultsData) {
		string playerName = PlayerPrefs.GetString("PlayerName");
		for (int i = 0; i < rows.Length && i < resultsData.Results.Count; i++) {
			CognifightResult result = resultsData.Results[i];
			rows[i].Setup(this, result, i + 1, i + 1, result.PlayerName == playerName);
		}
	}
}
