/*
 * Each frame a horizontal linecast 36 units wide runs through the LookPos child. While it crosses
 * a Player-tagged collider, the component plays its audio if it is not already playing and runs a
 * two-phase attack. First a cooldown counts to attackCoolTimer and records a spawn point 2 units
 * below the player. Then a windup counts to attackTimer and instantiates the AkdoAttack prefab at
 * that point. Losing sight stops the audio but keeps both counters, so the cycle resumes where it
 * paused.
 */
using UnityEngine;

/// <summary>
/// Akdo：巡视玩家，发现之后需要进入攻击CD，释放技能，被消耗之后，邪恶力会减少，释放技能的速度变快
/// </summary>
public class Akdo : MonoBehaviour
{
    private Transform playerTrans;
    private Transform lookTrans;
    private Vector3 spwanPos;
    private GameObject attackObj;
    private float attackTime;
    /// <summary>
    /// The starting values 0.8 and 1.5 apply only to the first frame in which the player is seen,
    /// because the end of that frame overwrites both limits.
    /// </summary>
    private float attackTimer = 0.8f;
    private bool isAttack;
    private float attackCoolTime;
    private float attackCoolTimer = 1.5f;
    private AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
        attackObj = Resources.Load<GameObject>("Prefabs/AkdoAttack");
        lookTrans = transform.Find("LookPos").GetComponent<Transform>();

        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        bool isFind = false;

        Vector3 linePos = new Vector3(18f, 0, 0);
        // linePos has no y part, so the cast runs from x+18 to x-18 at LookPos height and misses a
        // player who is not on that horizontal line.
        RaycastHit2D[] hitInfo = Physics2D.LinecastAll(lookTrans.position + linePos, lookTrans.position - linePos);
        if (hitInfo.Length > 0)
        {
            for (int i = 0; i < hitInfo.Length; i++)
            {
                if (hitInfo[i].collider.tag == "Player")
                {
                    isFind = true;
                    if (!audioSource.isPlaying)
                    {
                        audioSource.Play();
                    }
                    break;
                }
            }
        }

        if (isFind)//处于攻击发起状态
        {
            //攻击CD
            if (!isAttack)
            {
                attackCoolTime += Time.deltaTime;
                if (attackCoolTime >= attackCoolTimer)
                {
                    attackCoolTime = 0;
                    attackTime = 0;
                    isAttack = true;
                    // The point is captured when the cooldown ends, so the strike appears where
                    // the player stood then, not where they are after the windup.
                    spwanPos = new Vector3(playerTrans.position.x, playerTrans.position.y - 2, playerTrans.position.z);
                }
            }

            //攻击的时候
            if (isAttack)
            {
                attackTime += Time.deltaTime;
                if (attackTime >= attackTimer)
                {
                    attackTime = 0;

                    isAttack = false;

                    Instantiate(attackObj, spwanPos, playerTrans.rotation);
                }
            }

            // The limits are re-chosen on every frame the player is seen. Example: with
            // getEdibility false, one full cycle needs 0.6 + 0.2 = 0.8 s of continuous sight
            // instead of 1.2 + 0.5 = 1.7 s.
            if (!Fruit.instance.getEdibility)//变弱状态（因为少女吃的苹果或者野蛮人小孩带来的影响）
            {
                attackTimer = 0.2f;
                attackCoolTimer = 0.6f;
            }
            else //变强状态
            {
                attackTimer = 0.5f;
                attackCoolTimer = 1.2f;
            }
        }
        else
        {
            audioSource.Stop();
        }
    }
}
