using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The option buttons of an AnswerType 1 question; option button i calls Choose(i).
/// </summary>
public class OptionsInput : MonoBehaviour {
	[SerializeField]
	private Arena arena;
	[SerializeField]
	private Text[] optionTexts;
	private CognifightsQuestion question;

	/// <summary>
	/// Shows as many option buttons as the question has options.
	/// </summary>
	public void Setup(CognifightsQuestion cognifightsQuestion) {
		question = cognifightsQuestion;
		for (int i = 0; i < optionTexts.Length; i++) {
			bool shown = i < question.Options.Count;
			optionTexts[i].gameObject.SetActive(shown);
			optionTexts[i].text = shown ? question.Options[i] : string.Empty;
		}
	}

	public void Choose(int option) {
		arena.SetAnswer(question.Options[option]);
		arena.Submit();
	}
}
