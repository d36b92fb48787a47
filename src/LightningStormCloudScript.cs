using UnityEngine;

//this is when the storm cloud instantiates, it will start calling the cloud scatter attack so that the lightning will pop after a really short amount of time

public class LightningStormCloudScript : MonoBehaviour
{
    public float lightningStormCharge;
    public GameObject lightning;
    public bool lightningStormState;

    void Start()
    {
        // The first bolt comes after 0.6 s, then one every 0.2 s until the cloud is destroyed.
        InvokeRepeating("LightningStart", 0.6f, 0.2f);
    }

    void LightningStart()
    {
        // The integer Random.Range excludes the upper bound, so the x offset is -5 to 4.
        Vector3 spawnPosition = new Vector3(this.transform.position.x + Random.Range(-5,5), this.transform.position.y - 13f, 0);
        Instantiate(lightning, spawnPosition, Quaternion.identity);
    }
}
