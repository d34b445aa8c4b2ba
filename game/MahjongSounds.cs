using UnityEngine;

[System.Serializable]
public class MahjongSounds : MonoBehaviour {
	public AudioClip tapSound;
	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	public static void tap () {
		// Needs a MahjongSounds and an AudioSource on the main camera. PlayOneShot at volume 0.1
		// lets taps overlap.
		MahjongSounds script = Camera.main.gameObject.GetComponent(typeof(MahjongSounds)) as MahjongSounds;
		Camera.main.GetComponent<AudioSource>().PlayOneShot(script.tapSound, 0.1f);
	}
	
	// Do not change or remove this function
	public virtual void Main () {
	}
}
