using UnityEngine;

public class PlayRandomSound : MonoBehaviour {

	// Use this for initialization
    public AudioClip[] ac;
	void Start () {
		// The int overload of Random.Range excludes the maximum, so every index is valid; ac must
		// not be empty.
		int index = UnityEngine.Random.Range(0, ac.Length);
		GetComponent<AudioSource>().PlayOneShot(ac[index]);
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
