using UnityEngine;

/// <summary>
/// Watches a horizontal line through LookPos and, while the player is on it, drops a Tumbler prefab
/// at a random x near AttackPos every attackCoolTimer seconds; the sound plays only while the player
/// is seen.
/// </summary>
public class TumblerBase : MonoBehaviour
{
    Transform lookTrans;
    Transform attackTrans;
    GameObject attackObj;
    float attackCoolTimer = 0.7f;
    float attackCoolTime;
    AudioSource audioSource;
    // Use this for initialization
    void Start()
    {
        attackTrans = transform.Find("AttackPos").GetComponent<Transform>();
        lookTrans = transform.Find("LookPos").GetComponent<Transform>();
        attackObj = Resources.Load<GameObject>("Prefabs/Tumbler");
        audioSource = GetComponent<AudioSource>();
        audioSource.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        bool isLook = false;
        // The line spans 18 units each way, 36 units in all, centred on LookPos.
        Vector3 hitVec = new Vector3(18, 0, 0);
        Debug.DrawLine(lookTrans.position + hitVec,
           lookTrans.position - hitVec, Color.red);
        RaycastHit2D[] hits = Physics2D.LinecastAll(lookTrans.position + hitVec, lookTrans.position - hitVec);
        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.tag == "Player")
                {
                    isLook = true;
                    // Checked so the clip is not restarted every frame the player stays in view.
                    if (!audioSource.isPlaying)
                    {
                        audioSource.Play();
                    }
                    break;
                }
            }
        }
        if (isLook)
        {
            // The timer keeps its value while the player is out of sight, so a return can drop an
            // object sooner than 0.7 s.
            attackCoolTime += Time.deltaTime;
            if (attackCoolTime >= attackCoolTimer)
            {
                attackCoolTime = 0;
                // Spawn x lands anywhere from 18.5 left to 18.5 right of AttackPos, slightly wider
                // than the 18-unit watch line; y and z stay at AttackPos.
                float randNumber = Random.Range(-18.5f, 18.5f);
                Vector3 newAttackPos = new Vector3(attackTrans.position.x + randNumber, attackTrans.position.y, attackTrans.position.z);
                Instantiate(attackObj, newAttackPos, Quaternion.identity);
            }
        }
        else
        {
            audioSource.Stop();
        }
    }
}
