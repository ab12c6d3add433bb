/*
 * Tags a food object with a foodType that HandMan reads to choose how it is eaten.
 */
using UnityEngine;

public enum foodType { Star, Flower, Apple, Barbarian, Egg, Fruit,Rat}

public class FoodType : MonoBehaviour {
	public foodType foodTypeSelect;
}
