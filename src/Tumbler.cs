using UnityEngine;

public class Tumbler : MonoBehaviour
{
    private Transform transmitTrans;
    // Start is called before the first frame update
    void Start()
    {
        transmitTrans = GameObject.Find("TransmitPos/Transmit_0").GetComponent<Transform>();

        // It disappears after 1.3 s untouched. Touching the player opens Demon tip 5 and removes
        // it at once.
        Destroy(gameObject, 1.3f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            Demon.instance.TipAction(5);
            Destroy(gameObject);
        }
    }
}
