/*
 * Plays one of three flak clips, picked at random, once when the object starts.
 */
using UnityEngine;

public class FlakRandomSound : MonoBehaviour
{

	public AudioClip flak1;

	public AudioClip flak2;

	public AudioClip flak3;

	[HideInInspector]
	public int numberizer;

    private void Start()
    {
      // The integer Range excludes its upper bound, so this yields 1, 2 or 3, and one of the
      // branches below always matches.
      numberizer = Random.Range(1, 4);

      if (numberizer == 1) {

      	GetComponent<AudioSource>().PlayOneShot (flak1);

      } else if (numberizer == 2) {

      	GetComponent<AudioSource>().PlayOneShot (flak2);

      } else if (numberizer == 3) {

      	GetComponent<AudioSource>().PlayOneShot (flak3);

      }
         
    }

    private void Update()
    {
         
    }

}
