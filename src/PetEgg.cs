/*
 * Plays the hatch sequence for a newly recruited pet. ShowEgg resets the egg and its crack lines
 * and starts AutoOpen, which calls Click three times 0.4 s apart. The first two clicks shake the
 * egg and reveal four crack lines each, and the third hides the egg, plays the open effect and
 * spawns the pet model. close removes that model, hides the panel, tells petPanel and dismisses
 * the tutorial hand when one was found.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PetEgg : MonoBehaviour 
{
    private float startSize;
    public GameObject[] lines;
    private int tapTimes;
    /// <summary>
    /// Number of clicks already handled: at 0 and 1 a click cracks the egg, and at 2 or more it
    /// hatches it.
    /// </summary>
    private int targetTimes;
    private GameObject myPet;
    public ParticleSystem eggEffect;
    public Transform eggTransform;
    public GameObject closeButton;
    public PetPanel petPanel;

    private string petName;
    private PetTip petTip;

    public void ShowEgg(string name)
    {
        petName = name;
        startSize = transform.localScale.x;
        closeButton.SetActive(false);
        targetTimes = 0;
        eggTransform.eulerAngles = Vector3.zero;
        eggTransform.gameObject.SetActive(true);
        
        foreach (GameObject line in lines)
        {
            line.SetActive(false);
        }

        StartCoroutine(AutoOpen());

        //指引
        GameObject smallTip = GameObject.Find("SmallTipCamera(Clone)/Canvas/Tips/Home/PetTip");
        // The tutorial tip is looked up by its full scene path; when it is absent petTip keeps
        // whatever it held before.
        if (smallTip != null)
        {
            petTip = smallTip.transform.GetComponent<PetTip>();
        }
    }

    IEnumerator AutoOpen()
    {
        yield return new WaitForSeconds(0.4f);
        Click();
        yield return new WaitForSeconds(0.4f);
        Click();
        yield return new WaitForSeconds(0.4f);
        Click();
    }
    /// <summary>
    /// Needs at least eight entries in lines: the first call reveals indices 0 to 3 and the second
    /// reveals 4 to 7, 0.1 s apart.
    /// </summary>
    IEnumerator ShowLines()
    {       
        float time=0.1f;
        if (targetTimes == 0)
        {
            shoeLine(lines[0]);
            yield return new WaitForSeconds(time);
            shoeLine(lines[1]);
            yield return new WaitForSeconds(time);
            shoeLine(lines[2]);
            yield return new WaitForSeconds(time);
            shoeLine(lines[3]);
            yield return new WaitForSeconds(time);
        }
        else if (targetTimes == 1)
        {
            shoeLine(lines[4]);
            yield return new WaitForSeconds(time);
            shoeLine(lines[5]);
            yield return new WaitForSeconds(time);
            shoeLine(lines[6]);
            yield return new WaitForSeconds(time);
            shoeLine(lines[7]);
            yield return new WaitForSeconds(time);
        }

    }
    void shoeLine(GameObject line)
    {
        tapTimes++;
        if (tapTimes >= 1)
        {
            line.SetActive(true);
            tapTimes = 0;
        }

        AudioManager.OnAudioPlay("IceFrozen", 0.6f, 3f - (tapTimes * 0.2f), false, 0f);
    }

    void Click()
    {
        if (targetTimes < 2)
        {
            HOTween.Kill(transform);
            // Rotation is zeroed before every shake so the random tilts do not add up across
            // clicks.
            eggTransform.eulerAngles = Vector3.zero;
            // Integer Random.Range excludes its upper bound, so the tilt is -15 to 14 degrees and
            // each position offset is -1 or 0.
            HOTween.Shake(eggTransform,0.25f,new TweenParms().Prop("eulerAngles",new Vector3(0,0,Random.Range(-15,15))).Prop("position",eggTransform.position+new Vector3(Random.Range(-1,1),Random.Range(-1,1),0)),0.1f,0.12f);
            StartCoroutine(ShowLines());
            targetTimes++;
        }
        else
        {
            AudioManager.OnAudioPlay("ChestOpen", 1f, 1f, false, 0f);
            eggEffect.Play();
            eggTransform.eulerAngles = Vector3.zero;
            eggTransform.gameObject.SetActive(false);            
            closeButton.SetActive(true);

            // The prefab path is built from the name given to ShowEgg, and the instance is named
            // showPet so close can find it.
            GameObject pet = Instantiate(DataRead.getInstance().getGameObj("Pets/"+petName));
            pet.transform.parent = transform;
            pet.transform.localPosition = eggTransform.localPosition;
            pet.name = "showPet";
        }
    }
    public void close()
    {
        // Finds the model spawned by the hatching click.
        GameObject pet = transform.FindChild("showPet").gameObject;
        if (pet != null)
        {
            Destroy(pet);
        }
        gameObject.SetActive(false);
        petPanel.ShowAfterEgg();
        // petTip is only set when the tutorial tip existed at the time ShowEgg ran.
        if (petTip != null)
        {
            HelpManager.TipMoveKill(petTip.hand1.transform);
            petTip.hand1.SetActive(false);
            petTip.CloseEggGroup();
        }
         
    }
}
