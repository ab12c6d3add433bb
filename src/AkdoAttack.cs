using UnityEngine;

/// <summary>
/// AkdoAttack:落下来的攻击，负责攻击玩家
/// </summary>
public class AkdoAttack : MonoBehaviour
{
    private Transform playerTrans;
    private float damage = 2;

    // Use this for initialization
    void Start()
    {
        playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
        // The strike is removed after 1.5 s whether or not it hits.
        Destroy(gameObject, 1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        // It rises 0.06 units per frame, so its speed depends on frame rate. It stops once its y
        // is within 0.2 of the player's y.
        if (Mathf.Abs(transform.position.y - playerTrans.position.y) > 0.2f)
        {
            Vector3 move = new Vector3(0, 0.06f, 0);
            transform.Translate(move);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Every trigger entry by the player deals damage. A hit does not remove the strike.
        if(other.tag=="Player")
        {
            PlayerManage.instance.PlayerHurt(damage);
        }
    }
}
