/*
 * Keeps a single settings object alive across scenes, storing the music and voice flags in
 * PlayerPrefs as "y" or "n" and playing or stopping the music to match.
 */
using UnityEngine;

public class MahjongSettings : MonoBehaviour 
{
	private const string constStringSettingMusic = "SettingMusic";
	private const string constStringSettingVoice = "SettingVoice";

	public static MahjongSettings Instance;

	public AudioSource MusicSource;
	
	public bool SettingMusic
	{
		get
		{
			//n : No
			//y : Yes
			string sTemp = PlayerPrefs.GetString(constStringSettingMusic);
			// An unset key reads as empty, so the setting defaults to on; any other stored text
			// counts as off.
			if(sTemp == string.Empty || sTemp == "y")
				return true;

			return false;
		}
		set
		{
			if(value)
				PlayerPrefs.SetString(constStringSettingMusic, "y");
			else
				PlayerPrefs.SetString(constStringSettingMusic, "n");
		}
	}
	
	public bool SettingVoice
	{
		get
		{
			string sTemp = PlayerPrefs.GetString(constStringSettingVoice);
			if(sTemp == string.Empty || sTemp == "y")
				return true;

			return false;
		}
		set
		{
			if(value)
				PlayerPrefs.SetString(constStringSettingVoice, "y");
			else
				PlayerPrefs.SetString(constStringSettingVoice, "n");
		}
	}

	void Awake () 
	{
		// A later copy destroys itself, so Instance stays the first surviving object.
		if (Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start () 
	{
		if(SettingMusic)
			MusicSource.Play();
	}

	/// <summary>
	/// Call after setting SettingMusic to apply the new value.
	/// </summary>
	public void ChangeMusic()
	{
		if(MusicSource != null)
		{
			if(SettingMusic)
				MusicSource.Play();
			else
				MusicSource.Stop();
		}
	}
}
