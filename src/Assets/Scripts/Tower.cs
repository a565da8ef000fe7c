/*
 * Tower contract: stats, traits, damage type, attack timing, an auto-attack that reports success,
 * and an ability.
 */
using UnityEngine;
using UnityEngine.UI;

public interface Tower
{
    string name{get;set;}
    ITrait[] traits{get;set;}
    int damage{get;set;}
    int cost{get;set;}
    int level{get;set;}
    int mana{get;set;}
    float range{get;set;}
    float lastAttackTime{get;set;}
    DamageType damageType{get;set;}
    bool AutoAttack(int damage);
    void UseAbility();
}
