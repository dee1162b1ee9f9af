using UnityEngine;

/// <summary>
/// The number pad: keeps the answer being typed and hands it to Arena after each change.
/// </summary>
public class NumbersInput : MonoBehaviour {
	[SerializeField]
	private Arena arena;
	private string answer = string.Empty;

	public void Clear() {
		answer = string.Empty;
		arena.SetAnswer(answer);
	}

	public void AddChars(string chars) {
		answer += chars;
		arena.SetAnswer(answer);
	}

	public void RemoveChar() {
		if (answer.Length > 0) {
			answer = answer.Substring(0, answer.Length - 1);
			arena.SetAnswer(answer);
		}
	}
}
