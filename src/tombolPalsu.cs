using UnityEngine;
using System.Collections;
using AnimationOrTween;

/// <summary>
/// Replays the greeting when the figure is tapped, ducking the music to 0.3 and restoring full
/// volume after 13 seconds.
/// </summary>
public class tombolPalsu : MonoBehaviour
{
	
	public AudioClip salam;
    public GameObject _man;
	public GameObject narator;

	public AudioSource musik;
	
	public Camera nyoba;

	IEnumerator restoreVolume()
	{
		yield return new WaitForSeconds(13f);
		musik.volume = 1f;
	}	
	
	// Update is called once per frame
	public void Update () 
    {
		if (Input.GetMouseButtonUp(0))
        {
            Ray ray = nyoba.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == "objbajudankaki")
				{
					musik.volume = 0.3f;
                    // The clip is assigned before Play, and the current sound is stopped first so
                    // repeated taps restart it rather than overlap.
                    _man.audio.clip = salam;
					_man.audio.Stop();
					narator.animation.Stop("salambebi");
                    _man.audio.Play();
					narator.animation.Play("salambebi");
					// A repeated tap stops the earlier coroutine, so the volume is reset 13
					// seconds after the last tap.
					StopCoroutine("restoreVolume");
					StartCoroutine("restoreVolume");
				}
            }
        }
	}
}
