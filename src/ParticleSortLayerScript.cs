using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {

    public ParticleSystem particle;
	// Use this for initialization
	void Start () {
        // Particle renderers have no sorting layer setting in the inspector, so it is set here by
        // name.
        particle.GetComponent<Renderer>().sortingLayerName = "Foreground";
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
