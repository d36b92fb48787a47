using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Copies the ability asset's key, description and cooldown into the three labels once, at start.
/// </summary>
public class AbilityDisplayScript : MonoBehaviour
{
    public AbilitySO ability;
    public Text keyText;
    public Text descText;
    public Text coolDownText;

    // Start is called before the first frame update
    void Start()
    {
        keyText.text = ability.keyCode;
        descText.text = ability.desc;
        coolDownText.text = ability.coolDown.ToString();
    }
}
