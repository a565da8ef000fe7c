/*
 * Item contract exposing a name plus damage and mana values.
 */
using UnityEngine;

public interface Item
{
    string name{get;set;}
    int damage{get;set;}
    int mana{get;set;}
}
