/*
 * A dragon fire effect that lasts 3 seconds and deals 2 damage to a player in its trigger at most
 * once per 0.5 s of accumulated stay time; the timer advances on each stay call for any
 * overlapping collider.
 */
using UnityEngine;

public class DragonBulletTeXiao : MonoBehaviour {
    private float coolTimer = 0.5f;
    private float coolTime;
    private float damage = 2f;
    private bool isDamage;

	// Use this for initialization
	void Start () {
        Destroy(gameObject, 3f);
	}

    void OnTriggerStay2D(Collider2D other)
    {
        coolTime += Time.deltaTime;
        if (coolTime >= coolTimer)
        {
            coolTime = 0f;
            isDamage = true;
        }
        if (isDamage)
        {
            if (other.tag == "Player")
            {
                Debug.Log("龙的火焰伤害到玩家了");
                PlayerManage.instance.PlayerHurt(damage);
                isDamage = false;
            }
        }
    }
}
