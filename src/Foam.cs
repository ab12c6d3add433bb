/*
 * A short-lived bubble launched up at 8 to 12 and sideways at 3 to 6.5 toward a random side, gone
 * after 1.5 s. Touching the player raises Demon tip 1, which returns the player to the spot saved
 * before the special teleport once the tip closes.
 */
using UnityEngine;

public class Foam : MonoBehaviour {
    private Rigidbody2D body;
    private Transform transmitTrans;
    // Use this for initialization
    void Start () {
        body = GetComponent<Rigidbody2D>();
        transmitTrans = GameObject.Find("TransmitPos/Transmit_0").GetComponent<Transform>();
        float sideRoll = Random.Range(0f, 1f);
        int sideDirection = 1;
        // Rolls below 0.5, about half of them, send it left.
        if(sideRoll < 0.5f)
        {
            sideDirection = -1;
        }
        float upSpeed = Random.Range(8f, 12f);
        float sideSpeed = Random.Range(3f, 6.5f);
        body.velocity = transform.right * sideDirection * sideSpeed + transform.up * upSpeed;
        Destroy(gameObject, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            Demon.instance.TipAction(1);
            Destroy(gameObject);
        }
    }
}
