/*
 * Fills one row of a score listing from a CognifightResult, showing the player's flag, position
 * number and counts, and colours the row to mark whether it belongs to the local player.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreReviewRow : MonoBehaviour {
    [SerializeField]
    private Image FlagImage;
    [SerializeField]
    private Image RowBackgroundImage;
    [SerializeField]
    private Text PlacementText;
    [SerializeField]
    private Text WrongText;
    [SerializeField]
    private Text RightText;
    [SerializeField]
    private Text StreakText;
    [SerializeField]
    private Text ScoreText;
    [SerializeField]
    private Text NameText;
    [SerializeField]
    private Color OurRowColor;
    [SerializeField]
    private Color NotOurRowColor;
    [SerializeField]
    public RectTransform rowRect;
	
	/// <summary>
	/// Flags load from Resources at CountryCodes/ plus the lowercased code, e.g. "US" becomes
	/// CountryCodes/us; if no sprite is found, the image keeps its current one. The placement text
	/// shows num, and ours chooses between OurRowColor and NotOurRowColor.
	/// </summary>
	public void Setup(ScoreReviewPanel panel, CognifightResult resultData, int num, int placed, bool ours) {
        
        Debug.Log("Load Up: CountryCodes/" + resultData.CountryCode.ToLower());
        Sprite sprite = Resources.Load<Sprite>("CountryCodes/" + resultData.CountryCode.ToLower());

        if (sprite != null) {
            this.FlagImage.overrideSprite = sprite;
        }
        else {
            Debug.Log("Flag is null");
        }
        this.PlacementText.text = num.ToString();
        this.WrongText.text = resultData.InCorrect.ToString();
        this.RightText.text = resultData.Correct.ToString();
        this.ScoreText.text = resultData.Score.ToString();
        this.StreakText.text = resultData.Streaks.ToString();
        this.NameText.text = resultData.PlayerName;

        if (ours) {
            this.RowBackgroundImage.color = this.OurRowColor;
        }
        else {
            this.RowBackgroundImage.color = this.NotOurRowColor;
        }

    }
}
