using UnityEngine;

/// <summary>
/// Read by HandMan to decide how a touched Food object is eaten.
/// </summary>
public class FoodType : MonoBehaviour {
	public foodType foodTypeSelect;
}
