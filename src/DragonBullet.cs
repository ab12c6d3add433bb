/*
 * Flies along a direction given by SetMove, spawns a hit effect and removes itself on touching a
 * "Building"-tagged collider, and otherwise destroys itself three seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragonBullet : MonoBehaviour
{   
    private Rigidbody2D body;
    private float speed = 5;
    private bool isMove;
    private Vector3 attackDirection;
    private GameObject bulletTeXiao;
    void Start()
    {   
        body = GetComponent<Rigidbody2D>();
        bulletTeXiao = Resources.Load<GameObject>("Prefabs/DragonBulletTeXiao");
        Destroy(gameObject, 3f);
    }

    void Update()
    {
        if (isMove)
        {
            // The direction is not normalized, so a direction of (2,0,0) gives a speed of 10.
            body.velocity = attackDirection * speed;
        }
    }


    /// <summary>
    /// Until this is called, Update leaves the velocity unchanged.
    /// </summary>
    public void SetMove(Vector3 direction)
    {
        attackDirection = direction;
        isMove = true;
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Building")
        {
            Instantiate(bulletTeXiao, transform.position, transform.rotation);
            Debug.Log("龙的子弹命中建筑物");
            Destroy(gameObject);
        }
    }
}
