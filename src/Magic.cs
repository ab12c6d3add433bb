using UnityEngine;

public class Magic : MonoBehaviour {
	private Rigidbody2D body;
	private Transform lookTrans;
	private SpriteRenderer lookMessage;

	private float moveSpeed = 5;
	private int direnction = 1;

	private bool isMove = true;
	private float moveTimer = 1.5f;
	private float moveTime = 0;

	private float messageTimer = 0.1f;
	private float messageTime = 0;

	private Transform playerTrans;
	private Vector3 findPosNow = Vector3.zero;
	private bool isFind = false;
	private bool isLook = false;
	private float lookTimer = 0.05f;
	private float lookTime = 0;

	public GameObject attackObj;

	public Transform[] attackTrans = new Transform[5];
	private bool isAttack = false;
	private float attackCoolTimer = 4f;
	private float attackCoolTime = 0;

	void Start() {
		body = GetComponent<Rigidbody2D>();
		lookTrans = transform.Find("LookPos").GetComponent<Transform>();
		lookMessage = transform.Find("LookMessage").GetComponent<SpriteRenderer>();

		playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
		attackObj = Resources.Load<GameObject>("Prefabs/MagicAttack");

		for (int i = 0; i < attackTrans.Length; i++) {
			// AttackPos0 to AttackPos4 must exist as children, or Start throws.
			attackTrans[i] = transform.Find("AttackPos" + i).GetComponent<Transform>();
		}
	}

	void Update() {
		Vector3 distance = new Vector3(5, 0, 0);

		Debug.DrawLine(lookTrans.position + distance, lookTrans.position - distance, Color.yellow);

		// No new scan runs while a sighting is being checked or a committed attack waits for the
		// cooldown, so a pending attack is not overwritten.
		if (!isLook && !isFind) {
			RaycastHit2D[] hits = Physics2D.LinecastAll(lookTrans.position + distance, lookTrans.position - distance);
			if (hits.Length > 0) {
				for (int i = 0; i < hits.Length; i++) {
					if (hits[i].collider.tag == "Player") {
						isLook = true;
						lookTime = 0;
						findPosNow = hits[i].transform.position;
						break;
					}
				}
			}
		}
		
		if (isLook) {
			lookTime += Time.deltaTime;
			if (lookTime >= lookTimer) {
				lookTime = 0;
				isLook = false;
				// Example: seen at x 2.00, a player at x 2.03 gives 0.03, below 0.05, so the
				// attack is dropped; at x 2.10 it goes ahead.
				if (Mathf.Abs(findPosNow.x - playerTrans.position.x) >= 0.05f) {
					isFind = true;
				}
				else {
					isFind = false;
					findPosNow = Vector3.zero;
					Debug.Log("位置没变，撤销攻击");
				}
			}
		}
		
		// isFind stays true until the cooldown sets isAttack, so an attack found during cooldown
		// fires when it expires.
		if (isFind && isAttack) {
			isAttack = false;
			isFind = false;
			Debug.Log("幻术攻击");
			findPosNow = Vector3.zero;

			// Integer Random.Range excludes 4, so realIndex is 0..3 and exactly one of the four
			// spawned copies is real.
			int realIndex = Random.Range(0, 4);

			Debug.Log("x:" + realIndex);
			
			// Spawns at attackTrans[0] to [3]; every copy gets SetMove and moves toward the
			// player, but only the one at realIndex reports a hit.
			for (int i = 0; i < attackTrans.Length - 1; i++) {
				GameObject magicObg = GameObject.Instantiate(attackObj, attackTrans[i].position, attackTrans[i].rotation);
				if (i == realIndex) {
					magicObg.GetComponent<MagicAttack>().SetMove(true);
				}
				else {
					magicObg.GetComponent<MagicAttack>().SetMove(false);
				}
			}
		}

		// The cooldown counts only while no attack is ready and starts at zero, so the first
		// attack can fire 4 seconds after Start.
		if (!isAttack) {
			attackCoolTime += Time.deltaTime;
			if (attackCoolTime >= attackCoolTimer) {
				attackCoolTime = 0;
				isAttack = true;
			}
		}

		if (isMove) {
			// moveTimer - 1 is 0.5, so the sprite toggles every 0.1 seconds through the last
			// second before a turn and is forced visible when the turn happens.
			if (moveTime >= moveTimer - 1) {
				messageTime += Time.deltaTime;
				if (messageTime > messageTimer) {
					messageTime = 0;
					lookMessage.enabled = !lookMessage.enabled;
				}
			}
			moveTime += Time.deltaTime;
			if (moveTime >= moveTimer) {
				messageTime = 0;
				lookMessage.enabled = true;
				moveTime = 0;
				if (direnction == 1) {
					direnction = -1;
				}else {
					direnction = 1;
				}
			}
		}

		if (direnction == -1) {
			transform.rotation = Quaternion.Euler(0, 180, 0);
		}else {
			transform.rotation = Quaternion.Euler(Vector3.zero);
		}
		// transform.right flips with the 180-degree y rotation, so the velocity reverses with
		// direnction; it is written every frame, overriding other changes to velocity.
		body.velocity = transform.right * -moveSpeed;
	}
}
