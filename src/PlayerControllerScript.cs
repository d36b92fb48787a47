using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//dragon head alignment and behaviour, the dragon can change element depending on the skill acquired and/or the current element

//public GameObject can be instantiated into fireball, icicle, or storm cloud
//when storm cloud instantiated, cant use attacks, or else errors occur

//very simple update function to check for the user input, and whether the spell can be executed or not
//if yes, move on to instantiate


public class PlayerControllerScript : MonoBehaviour
{
    public AudioManager AudioManager;
    public float speed = 5f;
    public bool FollowMouse = true;
    private GameObject VictoryScreen;
    public bool Check = false;
    Vector3 targetPos;
    private GameObject[] spawner;

    //fireball
    public float fireballCharge = 0; //used for cooldown
    public GameObject fireball;
    Vector2 fireballPos; //fireball / firearrow spawn position
    public float fireRate = 0.5f;
    private float nextFire;

    //ice barrier
    public GameObject icecicle;
    Vector2 icesPos;
    private GameObject barrierActive; // GAmeobject to check if there's an existing barrier
    public float iceRate = 0.5f;
    public bool barrierState; //True when an ice barrier is active

    //lightning storm
    public float lightningStormCharge = 0;
    public GameObject StormCloud; //Game object to check if there is an existing storm cloud
    public GameObject lightningStormCloud;
    Vector2 lightningStormCloudPos;
    public float lightningstormRate = 0.5f; // won't be used initially
    public float nextLightning = 0;
    public bool lightningStormState; //Storm Cloud checker

    //poison
    public float poisonGasCharge = 0;
    public float poisonGasDrainRate = 50;
    public float poisonGasDelay = 0f;
    public float poisonGasMax = 100;
    public bool isGas;
    public GameObject poisonGas;
    Vector2 poisonGasPos;

    public GameObject Egg;
    public EggScript EggScript;
    public GameObject Spawner;
    public GameObject Ultimate;

    //Head and element change variables declaration and assignment
    public GameObject DragonEyes;
    public GameObject DragonHead;
    public GameObject DragonEffect;
    public GameObject FoundPoisonAfro;
    public Sprite[] DragonHeadSprites;
    public SpriteRenderer EyeRenderer;
    public SpriteRenderer HeadRenderer;
    public Animator EffectController;
    public GameObject PoisonAfro;
    private bool PoisonAfroExists = false;

    //jaw control declaration and assignment
    public Animator animator;
    public float buttonCooldown = 0.5f;

    //2 New Scripts, Element Control; saves element in a string so that other scripts can check for updates, sam with level
    public string ElementType;
    public int Level;
    private void Awake()
    {
        
    }

    /// <summary>
    /// Needs objects tagged Spawner and Finish, the latter holding an EggScript. LevelCompletePanel
    /// must be active at load, because GameObject.Find skips inactive objects; it is hidden right
    /// after being found.
    /// </summary>
    private void Start()
    {
        //Head and Effect assigning
        EffectController = DragonEffect.GetComponent<Animator>();
        EyeRenderer = DragonEyes.GetComponent<SpriteRenderer>();
        HeadRenderer = DragonHead.GetComponent<SpriteRenderer>();
        
        //Basic setting
        targetPos = transform.position;
        Spawner = GameObject.FindGameObjectWithTag("Spawner");
        Egg = GameObject.FindGameObjectWithTag("Finish");
        EggScript = Egg.GetComponent<EggScript>();

        VictoryScreen = GameObject.Find("LevelCompletePanel");
        VictoryScreen.SetActive(false);
    }

    void Update()
    {
        // Searched every frame. While a storm cloud exists, fire, ice, poison and the ultimate are
        // blocked.
        StormCloud = GameObject.FindGameObjectWithTag("StormCloud");
        FoundPoisonAfro = GameObject.FindGameObjectWithTag("PoisonAfro");

        //Update function responsible for checking if there is a poison afro existing or not
        //as can be seen in the switch statement, if poison afro exists; it will destroy once the element is no longer poison
        //otherwise no other afro can be instantiated
        if (FoundPoisonAfro != null)
        {
            PoisonAfroExists = true;
        }
        else PoisonAfroExists = false;

        //Update function responsible for the dragon moving left to right only, and only restricted in y-axis because speed would be constant
        if (FollowMouse == true) //initial turn-in when game starts, should be disabled when storm cloud instantiated
        {
            float distance_to_screen = transform.position.z - Camera.main.transform.position.z;
            targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance_to_screen);
            targetPos = Camera.main.ScreenToWorldPoint(targetPos);

            // Only x follows the mouse, so the dragon moves left and right.
            Vector3 pos = new Vector3(targetPos.x, transform.position.y, transform.position.z);
            transform.position = Vector3.Lerp(transform.position, pos, speed * Time.deltaTime);
        }

        //barrierstate checker
        //whenever a gameobject with tag "Barrier" is instantiated / found, the bool would be true and vice versa
        barrierActive = GameObject.FindGameObjectWithTag("Barrier");
        if (barrierActive != null) {
            barrierState = true;
        } else
        {
            barrierState = false;
        }

        //fire spell update function
        if (Input.GetMouseButtonDown(0) && Time.time > nextFire && StormCloud == null && Time.timeScale > 0)
        {
            ElementType = "Fire";
            nextFire = Time.time + fireRate;
            Fire();
            FindObjectOfType<AudioManager>().Play("Fire");
        }

        //ice spell update funnction
        if (Input.GetKeyDown(KeyCode.W) && StormCloud == null && Level > 1 && barrierState == false)
        {
            IceBarrier();
            barrierState = true;
            ElementType = "Ice";
            FindObjectOfType<AudioManager>().Play("Ice");
        }

        //lightning spell update function
        //lightning would need a storm complex so the player can move within a short time
        if (Input.GetKeyDown(KeyCode.Q))
        {
            animator.SetBool("JawOpen", true);
            FollowMouse = false;
            targetPos = transform.position;

            lightningStormCloudPos = transform.position;
            lightningStormCloudPos += new Vector2(0, -1.5f);
            Instantiate(lightningStormCloud, lightningStormCloudPos, Quaternion.identity);
            ElementType = "Lightning";
            FindObjectOfType<AudioManager>().Play("Lightning");
        }

        //when player keyup on Q, the storm complex would be destroyed and player can move wherever they want
        if (Input.GetKeyUp(KeyCode.Q))
        {
            animator.SetBool("JawOpen", false);
            FollowMouse = true;
            // Removes the cloud found at the start of this frame.
            Destroy(StormCloud);
        }

        // While E is held, charge drains poisonGasDrainRate per second: 100 charge at 50 per
        // second lasts two seconds. Charge starts at 0 and is filled on the first frame E is not
        // held.
        if (Input.GetKey(KeyCode.E) && poisonGasCharge > 0 && StormCloud == null && Level > 2) //Key upwards and key downwards
        {
            // During the delay, holding E does nothing.
            if (poisonGasDelay <= 0f)
            {
                poisonGasCharge -= Time.deltaTime * poisonGasDrainRate;
                isGas = true;
            }
        }
        else
        {
            if (isGas == true)
            {
                // Any stop of the gas starts a 4 s delay before the charge refills to 100.
                poisonGasDelay = 4f;
                isGas = false;
            }
            if (poisonGasDelay > 0)
            {
                poisonGasDelay -= Time.deltaTime;
            }
            else
            {
                poisonGasCharge = poisonGasMax;
            }
        }

        // While isGas is set, a gas object, a jaw coroutine and a sound are started every frame,
        // not once per press.
        if (isGas == true)
        {
            StartCoroutine(JawAnim());
            poisonGasPos = transform.position;
            poisonGasPos += new Vector2(-0.42f, 3); // -0.42f
            Instantiate(poisonGas, poisonGasPos, Quaternion.identity);
            ElementType = "Poison";
            FindObjectOfType<AudioManager>().Play("Poison");
        }

        // The ultimate waits until the egg timer reaches StageTime. The victory panel appears 3 s
        // later, in scaled time.
        if (Input.GetKeyDown(KeyCode.R) && StormCloud == null && EggScript.timer >= EggScript.StageTime)
        {
            UltimateRoar();
            Invoke("ActivateVictoryScreen", 3.0f);
        }

        // Runs every frame. DragonHeadSprites needs eight entries, an eye/head pair per element.
        // Every element except Poison removes the afro.
        switch (ElementType)
        {
            case "Fire":
                EyeRenderer.sprite = DragonHeadSprites[0];
                HeadRenderer.sprite = DragonHeadSprites[1];
                EffectController.SetInteger("DragonElement", 0);
                Destroy(FoundPoisonAfro);
                break;
            case "Lightning":
                EyeRenderer.sprite = DragonHeadSprites[2];
                HeadRenderer.sprite = DragonHeadSprites[3];
                EffectController.SetInteger("DragonElement", 1);
                Destroy(FoundPoisonAfro);
                break;
            case "Ice":
                EyeRenderer.sprite = DragonHeadSprites[4];
                HeadRenderer.sprite = DragonHeadSprites[5];
                EffectController.SetInteger("DragonElement", 2);
                Destroy(FoundPoisonAfro);
                break;
            case "Poison":
                EyeRenderer.sprite = DragonHeadSprites[6];
                HeadRenderer.sprite = DragonHeadSprites[7];
                EffectController.SetInteger("DragonElement", 3);
                // Spawns only when none tagged PoisonAfro exists, so there is at most one.
                if (PoisonAfroExists == false)
                {
                    Vector3 spawnPosition = new Vector3(this.transform.position.x, this.transform.position.y + 10f, 0);
                    GameObject MyPoisonAfro = Instantiate(PoisonAfro, spawnPosition, Quaternion.identity);
                    // Parented so the afro moves with the dragon.
                    MyPoisonAfro.transform.parent = this.gameObject.transform;
                }
                break;
        }

    }

    /// <summary>
    /// Opens the jaw for 0.2 s. Overlapping runs can close it early.
    /// </summary>
    IEnumerator JawAnim()
    {
        animator.SetBool("JawOpen", true);
        yield return new WaitForSeconds(0.2f);
        animator.SetBool("JawOpen", false);
    }


    void Fire()
    {
        StartCoroutine(JawAnim());
        fireballPos = transform.position;
        // The fireball starts 5 units above the dragon.
        fireballPos += new Vector2(0, 5);
        Instantiate(fireball, fireballPos, Quaternion.identity);
    }

    void IceBarrier()
    {
        icesPos = transform.position;
        icesPos += new Vector2(-0.42f, 3);
        Instantiate(icecicle, icesPos, Quaternion.identity);
    }

    void UltimateRoar()
    {
        // Nothing here closes the jaw again.
        animator.SetBool("JawOpen", true);
        FindObjectOfType<AudioManager>().Play("Roar");

        Vector3 spawnPosition = new Vector3(this.transform.position.x, this.transform.position.y + 5f, 0);
        Instantiate(Ultimate, spawnPosition, Quaternion.identity);
    }

    void ActivateVictoryScreen()
    {
        VictoryScreen.SetActive(true);
    }
}
