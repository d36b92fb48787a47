/*
 * Tracks damage to the egg: each trigger tagged EnemyAttack lowers Egghealth and the slider,
 * slides the sprite mask down and starts a shake. Update plays the shake around the position saved
 * in Start, then restores it. Once Egghealth reaches zero it destroys every object tagged Spawner
 * or Enemy and loads LoseScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EggScript : MonoBehaviour
{
    public Slider healthBarSlider;
    public int Egghealth = 1;
    public float timer = 0;
    public float maskTranslateValue = 0.4f;
    public float StageTime;
    private GameObject VictoryScreen;
    private GameObject[] spawner;
    private bool IsShaking = false;
    public float ShakeTime;
    private float InitialShakeTime;
    public float ShakeMagnitude;
    public Vector3 InitialPosition;
    public SpriteMask SpriteMask;
    private Transform maskPos;

    // Start is called before the first frame update

    void Start()
    {
        // Shake offsets are added to this saved position, so the egg settles back where it
        // started.
        InitialPosition = transform.localPosition;
        InitialShakeTime = ShakeTime;
        maskPos = SpriteMask.transform;
       
    }
    void OnTriggerEnter2D(Collider2D collision) 
    {
        // Hits are gated on the slider, not Egghealth, so once the slider reaches zero further
        // attacks are ignored.
        if((collision.gameObject.tag == "EnemyAttack") && (healthBarSlider.value > 0))
        { 
            Egghealth--;
            //healthbar          
            healthBarSlider.value -= 1f;
            // With the default 0.4, three hits move the mask down 1.2 units.
            maskPos.Translate( Vector2.down * maskTranslateValue );
            IsShaking = true;
            FindObjectOfType<AudioManager>().Play("EggHatch");


        }
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime; 

        if (IsShaking)
        {
            transform.localPosition = InitialPosition + Random.insideUnitSphere * ShakeMagnitude;

            ShakeTime -= Time.deltaTime;

            // The countdown is reset from the saved value so the next hit shakes for the full
            // duration.
            if (ShakeTime <= 0)
            {
                ShakeTime = InitialShakeTime;
                transform.localPosition = InitialPosition;
                IsShaking = false;
            }
        }

        if(Egghealth <= 0)
        {
            GameObject[] LevelEnd = GameObject.FindGameObjectsWithTag("Spawner");
            GameObject[] DestroyEnemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject spawner in LevelEnd)
            {
                Destroy(spawner);
            }

            foreach (GameObject Enemy in DestroyEnemies)
            {
                Destroy(Enemy);
            }
            
            SceneManager.LoadScene("LoseScreen");
        }

       


    }

}
