/*
 * A thrown iron piece launched with a random upward speed of 4 to 8.5 and a sideways speed of 0.1
 * to 9 toward a random side. It is destroyed after 3 seconds. On first touching the player it
 * stops, drops its gravity and becomes a child of the player. From then on it holds the player at
 * that first contact position.
 */
using UnityEngine;

public class Iron : MonoBehaviour {
	private Rigidbody2D body;
	private Transform transmitTrans;

	void Start() {
		body = GetComponent<Rigidbody2D>();
		transmitTrans = GameObject.Find("TransmitPos/Transmit_0").GetComponent<Transform>();

		float sideRoll = Random.Range(0f, 1f);
		int direction = 1;
		if (sideRoll < 0.5f) {
			direction = -1;
		}
		float upSpeed = Random.Range(4f, 8.5f);
		float sideSpeed = Random.Range(0.1f, 9f);
		body.velocity = transform.right * direction * sideSpeed + transform.up * upSpeed;

		Destroy(gameObject, 3);
	}

	void Update() {

	}
	
	private bool isStop = false;
	private Vector3 stopPos;
	void OnTriggerStay2D(Collider2D other) {
		if (other.tag == "Player") {
			if (isStop) {
				other.transform.position = stopPos;
			}
			else {
				body.velocity = Vector3.zero;
				transform.SetParent(other.transform);
				body.gravityScale = 0;
				stopPos = other.transform.position;
				isStop = true;
			}
		}
	}
}
