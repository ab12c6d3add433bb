/*
 * A warning marker that rises 0.06 units per frame until it is within 0.2 of the player's height,
 * and removes itself after 1.5 seconds.
 */
using UnityEngine;

public class HandMessage : MonoBehaviour {
	private Transform playerTrans;

	private float changTimer = 1.1f;
	private float changTime = 0;
	private bool direction = true;

	void Start() {
		playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
		Destroy(gameObject, 1.5f);
	}

	void Update() {
		if (Mathf.Abs(transform.position.y - playerTrans.position.y) > 0.2f) {
			Vector3 value = new Vector3(0, 0.06f, 0);
			transform.Translate(value);
		}
	}
}
