/*
 * Keeps one AudioManager alive across scene loads and shares its AudioSource through a static
 * field. Awake registers the first instance and destroys any other one's GameObject. Instance
 * finds one in the scene if it is read before any Awake has run.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
	//Image Static
	private static AudioManager instance;
	private static AudioSource audioSource;
	
	private AudioManager() {}

	public AudioSource AudioSource {
		get{
			return audioSource;
		}
	}

	public static AudioManager Instance	{
		get {
			if (instance == null) {
					instance = FindObjectOfType<AudioManager> ();
					audioSource = instance.GetComponent<AudioSource>();
					DontDestroyOnLoad (instance.gameObject);
			} 
			return instance;
		}
	}

	void Awake() {
		//image static always = 1st try
		if (instance == null)
		{
			instance = this;
			audioSource = instance.GetComponent<AudioSource>();
			DontDestroyOnLoad (this);
		}
		//image static dies
		else if (this != instance)
		{
			Destroy (gameObject);
		}
	}

}
