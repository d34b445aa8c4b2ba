/*
 * Keeps one shared component that spawns copies of particlePrefab. Instance() returns the existing
 * one or adds one to the main camera.
 */
using UnityEngine;

[System.Serializable]
public class MahjongParticleCreator : MonoBehaviour {
	[System.NonSerialized]
	static MahjongParticleCreator instance;
	public GameObject particlePrefab;

	public virtual void Awake () {
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (this);
	}
	
	public static MahjongParticleCreator Instance () {
		if (instance != null)
			return instance;
		else {
			instance = Camera.main.gameObject.AddComponent(typeof(MahjongParticleCreator)) as MahjongParticleCreator;
			while (instance == null);
			return instance;
		}
	}
	
	public virtual void CreateEffect (Vector3 loc) {
		// The copy is placed 15 units lower on z than loc and keeps the prefab's own rotation.
		Object.Instantiate (particlePrefab, loc - 15 * Vector3.forward, particlePrefab.transform.rotation);
	}
	
	public virtual void Main () {
	}
}
