/*
 * Units for ingredient amounts: spoon, cup, bowl or single piece.
 */
using UnityEngine;

public enum IngredientUnit{
    Spoon,
    Cup,
    Bowl,
    Piece,
}
