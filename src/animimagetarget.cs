/*
 * Runs a tap-driven story scene: each frame Update casts a ray from a camera through the
 * mouse-button release point and reacts only to colliders with certain names. The stateIntro field
 * moves from AMBIL to NYUCI, then either straight to SELESAI or through POTONG, and the order of
 * taps picks a losing or a winning ending. Each choice starts named coroutines that, after fixed
 * delays, show cameras and objects, play animations and sounds, and set listrandom. playSalam,
 * kedetek and lostDetect share the music volume, the greeting sound and listrandom. In SELESAI a
 * tap on replay1 reloads scene 0, and the narrator tap and the Escape key are checked in every
 * state.
 */
using UnityEngine;
using System.Collections;
using AnimationOrTween;

public class animimagetarget : MonoBehaviour
{
    /// <summary>
    /// Swapped by airberubah, which shows before alone for one second and then leaves after
    /// showing.
    /// </summary>
    public GameObject after;
    public GameObject before;
    public GameObject air;
	public GameObject narator;

    public GameObject camerascene1;
    public GameObject camerascene2;
    public GameObject camerascene3;
    public GameObject camerascene4;
    public GameObject snowwhiteambil;
    public GameObject snowwhiteobject;
    public GameObject snowwhitemotong;
    public GameObject apple;
    public GameObject snowmotongmenang;
    public GameObject snowwhitenyuci;
    public GameObject snowwhiteblender;
    public GameObject tutpblender;
    public GameObject gelas;
    public GameObject blender;
    public GameObject snowminum;

    public GameObject targeting;

    public AudioSource salam;
    public AudioSource musik;
    public AudioSource sakitperut;
    public AudioSource selanjutnya;
    public AudioSource menanglg;

    /// <summary>
    /// Rays for the prop taps come from nyoba; menangre, menangre1 and menangre2 are used only for
    /// the replay1 taps in SELESAI.
    /// </summary>
    public Camera nyoba;
    public Camera menangre;
    public Camera menangre1;
    public Camera menangre2;
    public Camera cameranarator;

    /// <summary>
    /// Starts at 0 and is read only by lostDetect: 1 means stop the greeting, 0 means start it
    /// again. kedetek sets it at random, and each ending coroutine sets it to 1.
    /// </summary>
    int listrandom;
    int menang;

    public enum STATEINTRO
    {
        AMBIL, NYUCI, POTONG, BLENDER, SELESAI
    }

    /// <summary>
    /// Begins at AMBIL in Start; SELESAI has no transition out other than reloading scene 0.
    /// </summary>
    STATEINTRO stateIntro;
	// Use this for initialization
	void Start () {
        stateIntro = STATEINTRO.AMBIL;
        // Started by name so that the StopCoroutine("playSalam") call in kedetek can stop it.
        StartCoroutine("playSalam");
        // Stops these three animations at startup; after that they play only when a tap asks for
        // them.
        snowwhitemotong.animation.Stop();
        snowwhiteambil.animation.Stop();
        snowwhitenyuci.animation.Stop();
	}
    /// <summary>
    /// Greets after a 1 second delay, ducks the music to 0.7 while the greeting speaks, then
    /// restores full volume 27 seconds later. A kedetek call stops whatever of this is still to come,
    /// so the music stays at the 0.2 that kedetek sets.
    /// </summary>
    IEnumerator playSalam()
    {
        yield return new WaitForSeconds(1f);
        narator.SetActive(true);
        narator.animation.Stop();
        narator.animation.Play("hai");
        musik.Play();
        salam.Play();
        musik.volume = 0.7f;
        yield return new WaitForSeconds(27f);
        musik.volume = 1f;
    }
    /// <summary>
    /// Called when the printed target is found: stops a pending greeting, ducks music to 0.2 and
    /// hides the narrator before any tap handling begins.
    /// </summary>
    public void kedetek()
    {
        StopCoroutine("playSalam");
        musik.volume = 0.2f;
        narator.SetActive(false);
        salam.Stop();

        // The integer overload leaves out the upper bound, so this gives 0 or 1.
        listrandom = Random.Range(0, 2);
    }
    /// <summary>
    /// With listrandom 0 the greeting starts again from its 1 second delay; with 1 the greeting is
    /// only stopped. After an ending has set 1, losing the target never restarts the greeting.
    /// </summary>
    public void lostDetect()
    {
        if (listrandom == 1)
        {
            salam.Stop();
        }
        if (listrandom == 0)
        {
            StartCoroutine("playSalam");
        }
    }
    /// <summary>
    /// Losing ending: 11 seconds after the tap it shows camerascene2 and plays sakitperut.
    /// </summary>
    IEnumerator sakitperutlg()
    {
        yield return new WaitForSeconds(11f);
        camerascene2.SetActive(true);
        sakitperut.Play();
        listrandom = 1;
    }
    /// <summary>
    /// After 4 seconds camerascene1 is shown with the selanjutnya sound, then hidden 4 seconds
    /// later, 8 seconds after the start.
    /// </summary>
    IEnumerator ambilapple()
    {
        yield return new WaitForSeconds(4f);
        camerascene1.SetActive(true);
        selanjutnya.Play();
        yield return new WaitForSeconds(4f);
        camerascene1.SetActive(false);
    }
    /// <summary>
    /// Winning ending for blending after washing: after 11 seconds it shows camerascene3, plays
    /// "minum" and the win sound.
    /// </summary>
    IEnumerator menangblender()
    {
        yield return new WaitForSeconds(11f);
        camerascene3.SetActive(true);
        snowminum.animation.Play("minum");
        menanglg.Play();
        listrandom = 1;
    }
    /// <summary>
    /// The water is visible from 2 to 7 seconds after the washing tap.
    /// </summary>
    IEnumerator airkeluar()
    {
        yield return new WaitForSeconds(2f);
        air.SetActive(true);
        yield return new WaitForSeconds(5f);
        air.SetActive(false);
    }
    /// <summary>
    /// Runs alongside menangblender, so the swap is done at 5 seconds, before that ending appears
    /// at 11.
    /// </summary>
    IEnumerator airberubah()
    {
        yield return new WaitForSeconds(4f);
        before.SetActive(true);
        after.SetActive(false);
        yield return new WaitForSeconds(1f);
        before.SetActive(false);
        after.SetActive(true);
    }
    /// <summary>
    /// Winning ending for cutting after washing: shows camerascene4 after 9 seconds, sooner than
    /// the 11 seconds of the other endings.
    /// </summary>
    IEnumerator menangmotong()
    {
        yield return new WaitForSeconds(9f);
        camerascene4.SetActive(true);
        snowmotongmenang.animation.Play("makan");
        menanglg.Play();
        listrandom = 1;
    }
	// Update is called once per frame
	void Update () 
    {
        // Each state reacts only to a mouse-button release whose ray hits a collider with a listed
        // name; a miss or any other name leaves the state as it is.
        switch(stateIntro)
        {
            case STATEINTRO.AMBIL:
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = nyoba.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.name == "Object003")
                        {
                            // A disabled collider no longer stops later rays, so it cannot be hit
                            // again or hide objects behind it.
                            hit.collider.enabled = false;
                            snowwhiteambil.animation.Play("ambilapple");
                            StartCoroutine("ambilapple");
                            stateIntro = STATEINTRO.NYUCI;
                            menang = menang + 1;
                        }
                    }
                }
                break;
            case STATEINTRO.NYUCI:
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = nyoba.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        // Cutting before washing loses: the scene changes as it does for cutting
                        // in POTONG, but sakitperutlg is started and the state jumps to SELESAI.
                        if (hit.collider.name == "talenan")
                        {
                            menang = menang + 1;

                            snowwhiteobject.SetActive(true);
                            snowwhitenyuci.SetActive(false);
                            snowwhitemotong.animation.Play("motongapple");
                            apple.SetActive(true);
                            snowwhiteambil.SetActive(false);
                            StartCoroutine("sakitperutlg");
                            stateIntro = STATEINTRO.SELESAI;

                        }
                        // Washing is the only way into POTONG. The three checks are separate ifs,
                        // but one hit has one name, so at most one of them runs.
                        if (hit.collider.name == "keranutama")
                        {
                            menang = menang + 1;
                            hit.collider.enabled = false;
                            snowwhiteambil.SetActive(false);
                            snowwhitenyuci.SetActive(true);
                            snowwhitenyuci.animation.Play("cuciapple");
                            StartCoroutine("airkeluar");
                            StartCoroutine("ambilapple");
                            stateIntro = STATEINTRO.POTONG;
                            
                        }
                        // Blending unwashed also loses, and the story ends as in the other endings.
                        if (hit.collider.name == "blender")
                        {
                            // The blender props are hidden and the snowwhiteblender object plays
                            // "blending" in their place.
                            menang = menang + 1;
                            hit.collider.enabled = false;
                            snowwhiteambil.SetActive(false);
                            snowwhiteblender.SetActive(true);
                            snowwhitenyuci.SetActive(false);
                            gelas.SetActive(false);
                            tutpblender.SetActive(false);
                            blender.SetActive(false);
                            snowwhiteblender.animation.Play("blending");
                            StartCoroutine("sakitperutlg");
                            stateIntro = STATEINTRO.SELESAI;
                        }
                    }
                }
                break;
            case STATEINTRO.POTONG:
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = nyoba.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        // Same object changes as cutting in NYUCI, but this one starts the winning
                        // menangmotong ending.
                        if (hit.collider.name == "talenan")
                        {
                            menang = menang + 1;

                            snowwhiteobject.SetActive(true);
                            snowwhitenyuci.SetActive(false);
                            snowwhitemotong.animation.Play("motongapple");
                            apple.SetActive(true);
                            snowwhiteambil.SetActive(false);
                            StartCoroutine("menangmotong");
                            stateIntro = STATEINTRO.SELESAI;

                        }
                        if (hit.collider.name == "blender")
                        {
                            menang = menang + 1;
                            hit.collider.enabled = false;
                            snowwhiteambil.SetActive(false);
                            snowwhiteblender.SetActive(true);
                            snowwhitenyuci.SetActive(false);
                            gelas.SetActive(false);
                            tutpblender.SetActive(false);
                            blender.SetActive(false);
                            snowwhiteblender.animation.Play("blending");
                            // Only the winning blender path starts airberubah, which swaps before
                            // and after while the blending plays.
                            StartCoroutine("airberubah");
                            StartCoroutine("menangblender");
                            stateIntro = STATEINTRO.SELESAI;
                        }
                    }
                }
                break;
            // Each ending may show its replay button through a different camera, so the same tap
            // is tested with a ray from each of the three cameras.
            case STATEINTRO.SELESAI:
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = menangre1.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.name == "replay1")
                        {
                            Application.LoadLevel(0);
                        }
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = menangre2.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.name == "replay1")
                        {
                            Application.LoadLevel(0);
                        }
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = menangre.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.name == "replay1")
                        {
                            Application.LoadLevel(0);
                            listrandom = 0;
                        }
                    }
                }
                break;
        }
        // Runs outside the switch, so in any state a tap on Object002 through cameranarator
        // restarts the greeting animation and sound without changing the music volume.
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = cameranarator.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == "Object002")
                {
                    narator.animation.Stop();
                    narator.animation.Play("hai");
                    salam.Stop();
                    salam.Play();
                }
            }
        }
        // GetKey is true on every frame while Escape is held, so the app quits on the first such
        // frame.
        if (Input.GetKey(KeyCode.Escape) )
            Application.Quit();
	}
}
