/*
 * Drives the skill bar icons. Update fills each Skill's icon as its currentCoolDown climbs toward
 * cooldown, and LateUpdate resets the timers when the basic attack or poison gas is used. The
 * barrier and Q icons are emptied while those abilities are active. Once the fifth icon is full,
 * the ultimate border animates, its glow grows and the ability text is shown and then faded.
 * Skills are addressed by index 0 to 4.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CooldownScipt : MonoBehaviour
{
    public List<Skill> skills;
    private GameObject barrierActive;
    public bool barrierState;
    public GameObject UltBorder;
    private Animator UltBorderAnimator;
    public Text abilityText;
    private bool m_Fading;
    public GameObject UltGlow;
    private RectTransform UltGlowSize;

    public float FadeInDuration;
    public float FadeOutDuration;
    public float DisplayDuration;


    private void Start()
    {
        UltBorderAnimator = UltBorder.GetComponent<Animator>();
        UltGlowSize = UltGlow.GetComponent<RectTransform>();

        abilityText.gameObject.SetActive(false);

        barrierState = false;

    }

    private void LateUpdate()
    {
        // A click restarts the basic attack timer only after its cooldown has fully elapsed, and
        // not while paused, when the click fires nothing.
        if (Input.GetMouseButtonDown(0))
        {
            if (skills[0].currentCoolDown >= skills[0].cooldown && Time.timeScale > 0) //for basic attack
            {
                skills[0].currentCoolDown = 0;
            }
        }
        else if (Input.GetKey(KeyCode.E) && skills[3].currentCoolDown >= skills[3].cooldown) //for poison gas
        {
            // Holding E restarts the gas timer only once it is full, so the icon refills from zero
            // after each use.
            skills[3].currentCoolDown = 0;
        }
    }

    void Update()
    {
        barrierActive = GameObject.FindGameObjectWithTag("Barrier");
        if (barrierActive != null)
        {
            barrierState = true;
            skills[1].skillIcon.fillAmount = 0;
        } else
        {
            barrierState = false;
            skills[1].skillIcon.fillAmount = 1;
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            skills[2].skillIcon.fillAmount = 0;
        }

        if (Input.GetKeyUp(KeyCode.Q))
        {
            skills[2].skillIcon.fillAmount = 1;
        }



        // Fill is currentCoolDown / cooldown, so with cooldown 2 and 0.5 s elapsed the icon shows
        // 0.25. Skills at or past their cooldown are skipped, so the barrier and Q settings above
        // stand for them.
        foreach(Skill skill in skills) { 
            if (skill.currentCoolDown < skill.cooldown)
            {
                skill.currentCoolDown += Time.deltaTime;
                skill.skillIcon.fillAmount = (skill.currentCoolDown) / skill.cooldown;
               
            }
        }

        // While the ultimate is ready this runs every frame, re-showing the text and scheduling
        // another fade-out each time.
        if(skills[4].skillIcon.fillAmount == 1)
        {
            UltBorderAnimator.SetBool("UltReady", true);
            UltGlowSize.localScale = new Vector3(3.307244f, 3.307244f, 3.307244f);
            FadeInImage();
        }     
        
        
    }

    public void FadeInImage()
    {
        abilityText.gameObject.SetActive(true);
        Invoke("FadeOutImage", 0.5f);
    }

    void FadeOutImage()
    {
        abilityText.CrossFadeAlpha(0.0f, FadeOutDuration, false);
    }
}
