/*
 * Ability contract with a name, a mana cost and a category from AbilityType.
 */
using UnityEngine;
using UnityEngine.UI;


public interface Ability
{
    string name{get;set;}
    int manaRequired{get;set;}
    AbilityType type{get;set;}
}

public enum AbilityType
{
    Support,
    Damage,
    Buff
}
