/*
 * Keeps a running score that pays more for quick successive correct matches, writes it to a
 * GUIText named scoreText, and compares it with a high score stored in PlayerPrefs under a key
 * given by the caller.
 */
using UnityEngine;
using System;

[Serializable]
public class ScoreManager {
	
	private int score = 0;
	public int oldHighScore = 0;
	private float lastAssignmentTime;
	public int twoStarsScore = 0;
	public int threeStarsScore = 0;

	public virtual void addScoreUsingTime(object timePassedSinceLastMatch) {
	}
	
	public virtual void addScore(int score) {
		this.score += score;
		updateScoreText();
	}
	
	public virtual void updateScoreText() {
		GameObject scoreObject = GameObject.Find("scoreText");
		if (scoreObject){
			GUIText scoreText = (GUIText) scoreObject.GetComponent("GUIText");
			scoreText.text = score.ToString();
		}
	}
	
	public virtual void updateHighScoreText() {
		GameObject scoreObject = GameObject.Find("highScoreText");
		if (scoreObject){
			GUIText scoreText = (GUIText) scoreObject.GetComponent("GUIText");
			scoreText.text = oldHighScore.ToString();
		}
	}
	public virtual void tileAssignedCorrectly() {
		// Faster matches score more: under 1 s gives 100, under 2 s gives 50, under 3 s gives 20,
		// and anything slower gives 10.
		float timeSinceAssignment = Time.time - lastAssignmentTime;
		if (timeSinceAssignment < 1){
			addScore(100);
		}else if (timeSinceAssignment < 2){
			addScore(50);
		}else if (timeSinceAssignment < 3){
			addScore(20);
		}else{
			addScore(10);
		}
		lastAssignmentTime = Time.time;
	}

	public virtual void resetScore() {
		score = 0;
		// Restarting the clock here times the first match of a round from the reset and not from
		// the last match of the previous round.
		lastAssignmentTime = Time.time;
		updateScoreText();
	}
	
	public virtual int getScore() {
		return score;
	}
	
	public virtual void saveHighScore(String key) {
		// Only a strictly higher score is saved, so callers load oldHighScore first; a tie leaves
		// the stored value as it is.
		if (newHighScore()){
			PlayerPrefs.SetInt(key,score);
			oldHighScore = score;
		}
	}

	public virtual int loadHighScore(String key) {
		return PlayerPrefs.GetInt (key);
	} 
	public virtual void loadAndSetOldHighScore(String key) {
		oldHighScore = loadHighScore (key);
	}
	public virtual bool newHighScore() {
		return (score > oldHighScore);
	}
	
	public virtual ScoreManager setStarScores(object twoStarScore, object threeStarScore) {
		twoStarsScore = Convert.ToInt32(twoStarScore);
		threeStarsScore = Convert.ToInt32(threeStarScore);
		return this;
	}
}
