/*
 * Reports passIndex to PlayerManage on every physics step the player stays in contact.
 */
using UnityEngine;

public class PassManage : MonoBehaviour {
	public int passIndex;
	
	void OnCollisionStay2D(Collision2D other) {
		if (other.gameObject.tag == "Player") {
			PlayerManage.instance.SetPassName(passIndex);
		}
	}
}
