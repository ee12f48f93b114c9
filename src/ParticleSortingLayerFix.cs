using UnityEngine;

public class ParticleSortingLayerFix : MonoBehaviour {

	public int particleSortingOrder;
	public string particleSortingLayerName;
	// Use this for initialization
	void Start () {
		// Moves the particle renderer onto the configured sorting layer and order so it draws
		// above sprites.
		particleSystem.renderer.sortingLayerName = particleSortingLayerName;
		particleSystem.renderer.sortingOrder = particleSortingOrder;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
