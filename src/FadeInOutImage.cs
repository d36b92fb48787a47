/*
 * Starts an image fully transparent, fades it in over FadeInDuration, and after DisplayDuration
 * seconds fades it out over FadeOutDuration.
 */
using UnityEngine.UI;
using UnityEngine;

public class FadeInOutImage : MonoBehaviour
{
    public Image m_Image;
    public float FadeInDuration;
    public float FadeOutDuration;
    public float DisplayDuration;

    private void Start()
    {
        m_Image.canvasRenderer.SetAlpha(0.0f);

        FadeInImage();

        // The delay counts from Start, so it includes the fade-in time.
        Invoke("FadeOutImage", DisplayDuration);   
    }

    private void FadeInImage()
    {
        m_Image.CrossFadeAlpha(1f, FadeInDuration, false);
    }

    private void FadeOutImage()
    {
        m_Image.CrossFadeAlpha(0f, FadeOutDuration, false);
    }
}
