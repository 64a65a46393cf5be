/*
 * Serializable record of a name, an amount and a unit, so Unity shows it in the inspector.
 */
using UnityEngine;

[System.Serializable]

public class TPFlags
{
     public string name;
     public int amount;
     public IngredientUnit unit;
}
