/*
 * Asset data for one ability: a key label, description and cooldown.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Ability", menuName = "Ability")]
public class AbilitySO : ScriptableObject
{
    public string keyCode;
    public string desc;
    public float coolDown;
}
