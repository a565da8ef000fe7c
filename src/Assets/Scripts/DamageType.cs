/*
 * Damage categories that a tower deals and an enemy receives through TakeDamage.
 */
using UnityEngine;

public enum DamageType
{
    Physical,
    Magical,
    True
}
