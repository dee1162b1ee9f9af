/*
 * Tracks consecutive correct answers on five indicator images. The fifth in a row plays a sound,
 * flashes filledImage, adds a streak in Arena and starts the count over, while Update fades the
 * flash back out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreStreaksUI : MonoBehaviour
{

    [SerializeField]
	private Arena arena;
	[SerializeField]
	private Image[] rowImages;
	[SerializeField]
	private Sprite spriteBlank;
	[SerializeField]
	private Sprite spriteFilled;
	[SerializeField]
	private Image filledImage;
	[SerializeField]
	private AudioSource audioStreak;
	private int streak;


	/// <summary>
	/// rowImages needs at least five entries; e.g. a streak of 3 fills indices 0 to 2 and blanks 3
	/// and 4.
	/// </summary>
	public void AddScore() {
		streak++;
		
		if(streak >= 5 ) {
			ScoreStreak();
			ResetScore();
		} else {

			for (int i = 0; i < 5; i++) {
				
				if(i < streak) {
					rowImages[i].overrideSprite = spriteFilled;
				}else {
					rowImages[i].overrideSprite = spriteBlank;
				}

			}

		}

	}

	void ScoreStreak() {
		
		if(PlayerPrefs.GetInt("Sound_Effects") == 2) {
			audioStreak.Play();
		}

		filledImage.color = new Color( filledImage.color.r,  filledImage.color.g,  filledImage.color.b, 1);
		arena.AddScoreStreak();
	}

	public void ResetScore() {
		streak = 0;
		for (int i = 0; i < 5; i++) {
			rowImages[i].overrideSprite = spriteBlank;
		}
	}

	void Update() {
		
		if(filledImage.color.a > 0) {
			filledImage.color = Color.Lerp(filledImage.color, new Color( filledImage.color.r,  filledImage.color.g,  filledImage.color.b, 0), Time.deltaTime * 0.5f);
		}

	}

}
