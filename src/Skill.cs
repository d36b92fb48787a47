/*
 * Serializable skill data: a cooldown, an icon image and a current cooldown value.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Skill 
{
    public float cooldown;
    public Image skillIcon;

    public float currentCoolDown;
}
