/*
 * Carries a single total score for a finished game.
 */
using UnityEngine;

public class GameResultData {
	public int totalScore;
}
