using UnityEngine;

public class Hand : MonoBehaviour {
	private GameObject handObj;
	private GameObject handMessageObj;
	private Transform lookTrans;
	private Transform[] spawnTrans = new Transform[3];

	private float handSpawnTime = 0;
	private float handSpawnTimer = 2.5f;

	private bool isHand = false;
	private float handTime = 0;
	private float handTimer = 1.5f;

	private int index = 0;
	private int oldIndex = -1;

	void Start() {
		handObj = Resources.Load<GameObject>("Prefabs/Hand");
		handMessageObj = Resources.Load<GameObject>("Prefabs/HandMessage");
		lookTrans = transform.Find("LookPos").GetComponent<Transform>();

		for (int i = 0; i < spawnTrans.Length; i++) {
			spawnTrans[i] = transform.Find("Hand" + (i + 1)).GetComponent<Transform>();
		}
	}
	
	void Update() {
		bool isWork = false;

		Vector3 distance = new Vector3(10, 0, 0);
		RaycastHit2D[] hits = Physics2D.LinecastAll(lookTrans.position + distance, lookTrans.position - distance);
		if (hits.Length > 0) {
			for (int i = 0; i < hits.Length; i++) {
				if (hits[i].collider.tag == "Player") {
					isWork = true;
					break;
				}
			}
		}

		if (isWork) {
			handSpawnTime += Time.deltaTime;
			if (handSpawnTime >= handSpawnTimer) {
				handSpawnTime = 0;
				// NumberCount never returns the previous point, so consecutive attacks come from
				// different positions.
				index = NumberCount();
				isHand = true;
				GameObject.Instantiate(handMessageObj, spawnTrans[index].position, spawnTrans[index].rotation);
			}

			if (isHand) {
				handTime += Time.deltaTime;
				if (handTime >= handTimer) {
					handTime = 0;
					GameObject.Instantiate(handObj, spawnTrans[index].position, spawnTrans[index].rotation);
					isHand = false;
				}
			}
		}
		else {
			handSpawnTime = 0;
			handTime = 0;
			isHand = false;
		}
	}

	/// <summary>
	/// Rolls until the index differs from oldIndex. Rolls below 0.33 give 0, below 0.66 give 1, and
	/// the rest give 2. Each roll repeats the last index with roughly a one-in-three chance, so the
	/// loop ends quickly.
	/// </summary>
	int NumberCount() {
		bool isRolling = true;
		int index = 0;
		while (isRolling) {
			float roll = Random.Range(0f, 1f);
			if (roll < 0.33f) {
				index = 0;
			}
			else if (roll < 0.66f) {
				index = 1;
			}
			else {
				index = 2;
			}
			if (index != oldIndex) {
				oldIndex = index;
				isRolling = false;
			}
		}
		return index;
	}
}
