/*
 * A marker that lives 1.8 seconds. After SetMove, it slides at 7 units per second to a point
 * distance units right (direction true) or left of where it stood at the call.
 */
using UnityEngine;

public class LookMessage : MonoBehaviour {
	private bool isMove = false;
	private Vector3 movePos;
	private float speed = 7f;

	void Start() {
		Destroy(gameObject, 1.8f);
	}
	
	void Update() {
		if (isMove) {
			transform.position = Vector3.MoveTowards(transform.position, movePos, Time.deltaTime * speed);
		}
	}

	public void SetMove(int distance, bool direction) {
		if (direction) {
			movePos = new Vector3(transform.position.x + distance, transform.position.y, transform.position.z);
		}
		else {
			movePos = new Vector3(transform.position.x - distance, transform.position.y, transform.position.z);
		}
		isMove = true;
	}
}
