using UnityEngine;

/// <summary>
/// Holds back the levels marked "x" until the full version is bought in the app store.
/// </summary>
public class LockManager : MonoBehaviour
{
	public static LockManager Instance;

	void Awake ()
	{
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

	public virtual bool GetLocked()
	{
		return !AppStore.IsFullVersionBought();
	}
}
