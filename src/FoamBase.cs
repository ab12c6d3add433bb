using UnityEngine;

public class FoamBase : MonoBehaviour {
	private GameObject attackObj;
	private Transform spwanTrans;
	private Transform lookTrans;

	private float spwanCoolTime = 0;
	private float spwanCoolTimer = 0.3f;

	private AudioSource audioSource;

	void Start() {
		spwanTrans = transform.Find("SpawnPos").GetComponent<Transform>();
		attackObj = Resources.Load<GameObject>("Prefabs/Foam");
		lookTrans = transform.Find("LookPos").GetComponent<Transform>();

		audioSource = GetComponent<AudioSource>();
		// Stops any play-on-awake sound; Update starts it again once the player is seen.
		audioSource.Stop();
	}

	void Update() {
		bool isWork = false;

		Vector3 distance = new Vector3(20, 0, 0);
		// Example: with LookPos at (3,1,0), the line runs from (23,1,0) to (-17,1,0).
		RaycastHit2D[] hits = Physics2D.LinecastAll(lookTrans.position + distance, lookTrans.position - distance);
		if (hits.Length > 0) {
			for (int i = 0; i < hits.Length; i++) {
				if (hits[i].collider.tag == "Player") {
					isWork = true;
					if (!audioSource.isPlaying) {
						audioSource.Play();
					}
					break;
				}
			}
		}

		if (isWork) {
			// The timer only advances while the player is seen and is not reset when they leave,
			// so partial progress carries over to the next sighting.
			spwanCoolTime += Time.deltaTime;
			if (spwanCoolTime >= spwanCoolTimer) {
				spwanCoolTime = 0;
				GameObject.Instantiate(attackObj, spwanTrans.position, spwanTrans.rotation);
			}
		}
		else {
			audioSource.Stop();
		}
	}
}
