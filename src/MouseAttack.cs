/*
 * A rising attack that climbs 0.06 units per frame until it is within 0.2 of the player's height.
 * Each time it starts touching the player, it deals 2 damage through PlayerManage.PlayerHurt. It
 * destroys itself after 1.5 seconds.
 */
using UnityEngine;

public class MouseAttack : MonoBehaviour {
	private Transform playerTrans;
	private float damage = 2;
	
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
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			PlayerManage.instance.PlayerHurt(damage);
		}
	}
}
