/*
 * Trait contract with a name and a description, held in a tower's traits array.
 */
using UnityEngine;

public interface ITrait
{
    string name{get;set;}
    string description{get;set;}
}
