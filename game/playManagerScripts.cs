/*
 * Runs the score screen and the pause toggle for the play state machine. scoreScreenStart sets the
 * level title and calls startScoreCounting, which records the high score, hides the stars and
 * starts the count. Update then raises the displayed score by one per frame up to the final score,
 * showing each star and playing its sound when the count reaches that star's threshold.
 */
using UnityEngine;
using System.Collections;

public class playManagerScripts : MonoBehaviour {

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	private double targetScore = 0;
	private double onScreenScore = 0;
	private bool weAreCounting = false;
	private GameStateManager gameStateManager;
	public AudioClip scoreSound;
	public AudioClip star1Sound;
	public AudioClip star2Sound;
	public AudioClip star3Sound;
	public bool onePlaying = false;
	public TextMesh LevelTitle;
	public TextMesh LevelHighScore;
	public AudioClip[] GreatJobClips;
	// Use this for initialization
	void Start () {
	
	}

	void Update () {
		// pause on escape
		if( Input.GetKeyDown(KeyCode.Escape) ) {
			PlayMakerFSM scriptFsm = (PlayMakerFSM)GetComponent("PlayMakerFSM");
			// Escape switches between the playing and paused states; from any state other than
			// playing it sends toPlaying.
			if(scriptFsm.ActiveStateName == "playing"){
				scriptFsm.Fsm.Event("toPause");								
			}else{
				scriptFsm.Fsm.Event("toPlaying");								
			}
		}

		if(weAreCounting){

			// Exact equality works because the count rises from zero in steps of one, so it lands
			// on each integer threshold up to the target on exactly one frame; the first star's
			// threshold is fixed at 50.
			if(onScreenScore == 50) {
				star1.active = true;
				if(MahjongSettings.Instance.SettingVoice)
					GetComponent<AudioSource>().PlayOneShot(star1Sound);
			}
			if(onScreenScore == gameStateManager.scoreManager.twoStarsScore) {
				star2.active = true;
				if(MahjongSettings.Instance.SettingVoice)
					GetComponent<AudioSource>().PlayOneShot(star2Sound);
			}
			if(onScreenScore == gameStateManager.scoreManager.threeStarsScore){
				star3.active = true;
				if(MahjongSettings.Instance.SettingVoice)
					GetComponent<AudioSource>().PlayOneShot(star3Sound);
			}
			if( onScreenScore < targetScore ) {
				onScreenScore += 1;

			} else {
				weAreCounting = false;
				// Turning off looping lets the counting sound end after its current pass.
				GetComponent<AudioSource>().loop = false;
			}
			scoreUpdate();
		}
	}

	public virtual IEnumerator FadeOutSound()
{
	// Lowers the volume from 0.9 to 0.1 in nine steps, with one short wait between steps, then
	// stops the source.
	int i = 9;
	while (i > 0){
		GetComponent<AudioSource>().volume = i*0.1F;
		yield return new WaitForSeconds(0.005f);
		i--;
	}
	GetComponent<AudioSource>().Stop();
}

	public virtual void setNextLevel() {
		GameStateManager.getManager().setNextLevel();
	}
	
	public virtual void scoreUpdate() {
		GameObject scoreObject = GameObject.Find("yourScore");
		if (scoreObject != null){
			
			TextMesh scoreText = scoreObject.GetComponent("TextMesh") as TextMesh;
			scoreText.text = onScreenScore.ToString();
		}
	}
	public virtual void startScoreCounting() {
		gameStateManager = GameStateManager.getManager();
		if( gameStateManager == null ) {
			Debug.LogError ("E4823 GameStateManager error");
			return;
		}
		onScreenScore = 0;
		targetScore = gameStateManager.scoreManager.getScore();
		weAreCounting = true;
		star1.active = false;
		star2.active = false;
		star3.active = false;
		
		// score
		gameStateManager.scoreManager.loadAndSetOldHighScore(gameStateManager.actualLevel.name);
		// saveHighScore compares the score with the best just loaded and replaces it only if
		// beaten, so the label below shows the updated best.
		gameStateManager.scoreManager.saveHighScore(gameStateManager.actualLevel.name);
		
		LevelHighScore.text = GameStateManager.getManager().scoreManager.oldHighScore.ToString();

		if(MahjongSettings.Instance.SettingVoice) {
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().Play();
		}
		
		// rd  greatJobClip
		AudioClip greatJobClip = GreatJobClips[UnityEngine.Random.Range(0, 3)];
		// The clip is chosen with an integer Random.Range, whose upper bound is exclusive, so only
		// the first three entries can be picked.
		AudioSource.PlayClipAtPoint(greatJobClip, Camera.main.transform.position);
	}
	public virtual void scoreScreenStart() {
		gameStateManager = GameStateManager.getManager();
		LevelTitle.text = gameStateManager.actualLevel.nr + " / 30\n" + gameStateManager.actualLevel.title.Replace("\\n", "\n");
		startScoreCounting();
	}
}
