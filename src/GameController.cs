using UnityEngine;

/// <summary>
/// Joins the Arena to the game's server and the ad service.
/// </summary>
public class GameController : MonoBehaviour {

	[SerializeField]
	private Arena arena;

	void Start() {
		RequestBattle();
	}

	public void RequestBattle() {
		arena.InitBattle(GameServer.GetBattle());
	}

	/// <summary>
	/// Also saves the name, which Arena.Awake fills in at the next start.
	/// </summary>
	public void PostScore(int quizID, int correct, int wrong, int skipped, int streaks, string playerName) {
		PlayerPrefs.SetString("PlayerName", playerName);
		GameServer.PostScore(quizID, playerName, correct, wrong, streaks);
	}

	public void RequestResults(int quizID) {
		arena.LoadResults(GameServer.GetResults(quizID));
	}

	public void ShowTopBanner() {
		AdService.ShowBanner();
	}

	public void ShowInterstitial() {
		AdService.ShowInterstitial();
	}
}
