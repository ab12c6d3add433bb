/*
 * A projectile that, once SetMove is called, moves toward the player's current position at 10
 * units per second. It disappears after 3 seconds or on touching the player. Only a copy marked
 * real reports the hit through Demon.TipAction(3).
 */
using UnityEngine;

public class MagicAttack : MonoBehaviour {
	private bool isReal = false;
	private Transform playerTrans;
	private Transform transmitTrans;
	private bool isMove = false;

	void Start() {
		transmitTrans = GameObject.Find("TransmitPos/Transmit_0").GetComponent<Transform>();
		playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
		Destroy(gameObject, 3);
	}

	void Update() {
		if (isMove) {
			transform.position = Vector3.MoveTowards(transform.position, playerTrans.position, Time.deltaTime * 10f);
		}
	}

	public void SetMove(bool isReal) {
		this.isReal = isReal;
		isMove = true;
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.tag == "Player") {
			if (isReal) {
				Debug.Log("被幻术击中");
				Demon.instance.TipAction(3);
			}
			Destroy(gameObject);
		}
	}
}
