/*
 * Serializable shop-button data: an icon sprite, a name, a cost and the tower object it refers to.
 */
using UnityEngine;

[System.Serializable]
public struct ButtonPreset 
{
    public Sprite SpriteImage;
    public string Name;
    public int Cost;
    public GameObject Tower;
}
