/*
 * A hand that rises toward the player's height and destroys itself after 1.5 seconds. Once it has
 * touched the player, it handles any food it overlaps by that food's foodType. Apple, Barbarian
 * and Fruit objects are destroyed, Egg and Flower objects get DoEat, and other types are ignored.
 */
using UnityEngine;

public class HandMan : MonoBehaviour {
	private bool isEat = false;

	private Transform playerTrans;

	private float changTimer = 1.1f;
	private float changTime = 0;
	private bool direction = true;

	void Start() {
		playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
		Destroy(gameObject, 1.5f);
	}

	void Update() {
		// Level means within 0.2 of the player's y. The step is per frame, so the rise speed
		// depends on frame rate.
		if (Mathf.Abs(transform.position.y - playerTrans.position.y) > 0.2f) {
			Vector3 value = new Vector3(0, 0.06f, 0);
			transform.Translate(value);
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.tag == "Player") {
			// isEat stays true for the rest of this hand's life, so food touched after the player
			// is still eaten.
			isEat = true;
		}
		if (isEat && other.tag == "Food") {
			// Food without a FoodType component is skipped; an Egg or Flower type without the
			// matching component would throw.
			FoodType food = other.gameObject.GetComponent<FoodType>();
			if (food != null) {
				foodType foodTypeEnum = food.foodTypeSelect;
				if (foodTypeEnum == foodType.Apple) {
					Destroy(other.gameObject);
				}
				if (foodTypeEnum == foodType.Barbarian) {
					Destroy(other.gameObject); //目前是销毁
				}
				if (foodTypeEnum == foodType.Egg) {
					other.gameObject.GetComponent<Egg>().DoEat();
				}
				if (foodTypeEnum == foodType.Flower) {
					other.gameObject.GetComponent<Flower>().DoEat();
				}
				if (foodTypeEnum == foodType.Fruit) {
					Destroy(other.gameObject);
				}
			}
		}
	}
}
