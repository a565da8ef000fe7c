/*
 * Enemy contract: health, armor, magic resist, tier, speed, a flying flag, and damage intake by
 * type.
 */
using UnityEngine;

public interface Enemy
{
    int health{get;set;}
    int armor{get;set;}
    int magicResist{get;set;}
    int tier{get;set;}
    float moveSpeed{get;set;}
    Transform transform{get;set;}
    bool isFlying{get;set;}
    void TakeDamage(int damage, DamageType damageType);
}
