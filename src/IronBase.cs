using UnityEngine;

public class IronBase : MonoBehaviour {
	private GameObject attackObj;
	private Transform spwanTrans;
	private Transform lookTrans;

	private float spwanCoolTime = 0;
	private float spwanCoolTimer = 0.3f;
	
	void Start() {
		lookTrans = transform.Find("LookPos").GetComponent<Transform>();
		spwanTrans = transform.Find("SpawnPos").GetComponent<Transform>();
		attackObj = Resources.Load<GameObject>("Prefabs/Iron");
	}

	void Update() {
		bool isWork = false;

		Vector3 distance = new Vector3(20, 0, 0);
		Debug.DrawLine(lookTrans.position + distance, lookTrans.position - distance, Color.yellow);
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
			// Called every frame, so IronAttack.instance must exist before this object's first
			// Update.
			IronAttack.instance.SetWorkingMode(true);
			spwanCoolTime += Time.deltaTime;
			if (spwanCoolTime >= spwanCoolTimer) {
				spwanCoolTime = 0;
				GameObject.Instantiate(attackObj, spwanTrans.position, spwanTrans.rotation);
			}
		}
		else {
			IronAttack.instance.SetWorkingMode(false);
		}
	}
}
