/*
 * Four enums classify creatures by class, race, role and gender, each starting with None as its
 * default value 0.
 */
using System.Runtime;
using UnityEngine;
using UnityEngine.UI;

public enum CreatureClass
{
    None,
    Melee,
    Magic,
    Ranged
}

public enum CreatureRace
{
    None,
    Human,
    Orc,
    Goblin,
    Undead,
    Brute    
}

public enum CreatureRole
{
    None,
    Peasant,
    Farmer,
    Soldier
}

public enum CreatureGender
{
    None,
    Male,
    Female
}
