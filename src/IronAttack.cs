/*
 * A moving hazard that IronBase switches on and off through SetWorkingMode. While on, it moves at
 * 8 units per second toward IronAttackPos2 or IronAttackPos1, switching target every 1.8 seconds;
 * while off, it snaps to IronAttackPos2. Touching the player calls Demon.TipAction(2), then
 * further touches are ignored for 20 seconds.
 */
using UnityEngine;

public class IronAttack : MonoBehaviour {
	public static IronAttack instance;

	private Transform upTrans;
	private Transform downTrans;

	private bool isWork = false;
	private float moveTimer = 1.8f;
	private float moveTime = 0;
	private float speed = 8f;

	private bool isCool = false;
	private float coolTimer = 20f;
	private float coolTime = 0;
	private bool isChang = false;

	private Transform transmitTrans;
	
	void Awake() {
		instance = this;
	}

	void Start() {
		upTrans = GameObject.Find("IronAttackBase/IronAttackPos1").GetComponent<Transform>();
		downTrans = GameObject.Find("IronAttackBase/IronAttackPos2").GetComponent<Transform>();
		transmitTrans = GameObject.Find("TransmitPos/Transmit_0").GetComponent<Transform>();
	}

	void Update() {
		if (isCool) {
			coolTime += Time.deltaTime;
			if (coolTime >= coolTimer) {
				coolTime = 0;
				isCool = false;
			}
		}

		if (isWork) {
			moveTime += Time.deltaTime;
			// isChang starts false, so the first leg heads for the lower point; each leg covers at
			// most 1.8 × 8 = 14.4 units.
			if (moveTime >= moveTimer) {
				moveTime = 0;
				isChang = !isChang;
			}
			if (isChang) {
				transform.position = Vector3.MoveTowards(transform.position, upTrans.position, Time.deltaTime * speed);
			}
			else {
				transform.position = Vector3.MoveTowards(transform.position, downTrans.position, Time.deltaTime * speed);
			}
		}
		else {
			transform.position = downTrans.position;
		}
	}

	public void SetWorkingMode(bool isEn) {
		isWork = isEn;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			if (!isCool) {
				isCool = true;
				// isCool is set before the call, so repeated entries during the 20 second cooldown
				// do nothing.
				Demon.instance.TipAction(2);
			}
		}
	}
}
