/*
 * Shows the ability text when P is pressed. Start hides it; each press activates it and fades it
 * to full alpha over FadeInDuration. The fade-out over FadeOutDuration starts 0.5 s after the
 * press.
 */
using UnityEngine.UI;
using UnityEngine;

public class TextFadeInOut : MonoBehaviour
{
    public Text abilityText;
    private bool m_Fading;
    public float FadeInDuration;
    public float FadeOutDuration;
    public float DisplayDuration;


    private void Start()
    {
        abilityText.gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            FadeInImage();
        }
    }

    public void FadeInImage()
    {
        abilityText.gameObject.SetActive(true);
        abilityText.CrossFadeAlpha(1f, FadeInDuration, false);
        Invoke("FadeOutImage", 0.5f);
    }

    void FadeOutImage()
    {
        abilityText.CrossFadeAlpha(0.0f, FadeOutDuration, false);
    }

}
