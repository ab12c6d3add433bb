/// <summary>
/// Kinds of food; the names are the kinds themselves.
/// </summary>
public enum foodType { Star, Flower, Apple, Barbarian, Egg, Fruit,Rat}
