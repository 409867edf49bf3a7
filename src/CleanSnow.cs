/*
 * Handles shoveling snow. StartCleaning prepares the progress UI. Once the player holds a pickup,
 * ShovelButtonPressed locks the player, plays the shovel animation and schedules a short-lived
 * copy of the snow particle and the cleaner tool's clean call. The cleaning flag blocks repeat
 * presses until EndShovel restores IK, the player and the use button, and raises the static
 * onEndShovel event.
 */
using UnityEngine;

public class CleanSnow : MonoBehaviour {

    private bool cleaning = false;
    public CleanerTool cleanerTool;
    public ParticleSystem snowEffect;

    public delegate void OnEndShovel();
    public static event OnEndShovel onEndShovel;

    CharacterIK characterIK;
    ParticleSystem snowEffectNew;

    public void StartCleaning()
    {
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, true);
        SingletonForScripts<References>.Instance.BarText.text = "Snow Cleared";
        SingletonForScripts<References>.Instance.TimerImage.fillAmount = 0;
        SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(true);
    }

    public void ShovelButtonPressed()
    {
        // Without a picked-up object, this shows a hint for 3 seconds and does nothing else.
        if (!FindObjectOfType<InteractionManager>().ToPickUp)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Bring shovel from garage. ");
                Invoke("DeleteDialog", 3f);
            return;
        }
        if (!cleaning)
        {
            // Looked up on first use and cached; EndShovel shares the same lazy lookup.
            if (characterIK == null)
                characterIK = FindObjectOfType<CharacterIK>();
            characterIK.isActiveIK = false;
            // Timeline from the press: the particle starts at 0.6 s and ShovelClean runs at 1 s.
            // The particle is unparented at 0.85 s and destroyed at 1.3 s.
            Invoke("StartSnowParticle", 0.6f);
            Invoke("Clean", 1f);

            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);

            cleaning = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("shovel");
        }
    }

    void StartSnowParticle()
    {
        // Works on a clone so the template is left in place to be copied again on the next press.
        snowEffectNew = Instantiate(snowEffect);
        snowEffectNew.transform.parent = snowEffect.transform.parent;
        snowEffectNew.transform.localPosition = snowEffect.transform.localPosition;
        snowEffectNew.transform.localRotation = snowEffect.transform.localRotation;
        snowEffectNew.Play();
        Invoke("UnParent", 0.25f);

        Invoke("StopSnowParticle", 0.7f);

        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SNOWSHOVEL);
    }

    void UnParent()
    {
        // From here on, the effect no longer moves with the template's parent.
        snowEffectNew.transform.parent = null;
    }

    void StopSnowParticle()
    {
        snowEffectNew.Stop();
        Destroy(snowEffectNew.gameObject);
    }
    void Clean()
    {
        cleanerTool.ShovelClean();
    }

    void DeleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Bring shovel from garage. ");
    }

    public void EndShovel()
    {
        if (characterIK == null)
            characterIK = FindObjectOfType<CharacterIK>();
        characterIK.isActiveIK = true;

        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        cleaning = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);

        if(onEndShovel != null)
        {
            onEndShovel();
        }
    }
}
