/*
 * A dragon that sleeps at its nest by RayPos, wakes to look around, and chases and shoots the
 * player it spots. While not attacking, NormalAction runs the sleep timer and SpecialAction shows
 * warning effects; the look itself is an animation whose events drive detection. Animation event 1
 * sets isAttack, after which only AttackAction runs each frame, moving the dragon along x on a 2 s
 * cool-down until the player leaves its line, then walking it home to sleep. The Animator State
 * integer follows the state field and is sent only when it changes.
 */
using UnityEngine;

public class Dragon : MonoBehaviour {
    private Animator anim;
    private Rigidbody2D body;

    //状态记录
    private int state;
    private int oldState;
    //状态
    const int Sleep = 0;
    /// <summary>
    /// Sleep (0), Look, Move and Attack are the values sent as the Animator State integer.
    /// </summary>
    const int Look = 1;
    const int Move = 2;
    const int Attack = 3;
    //计时
    private float sleepTimer = 5f;
    /// <summary>
    /// Sleep clock; the first sleep lasts 5 s and each later one a random 4.5 to 6.5 s.
    /// </summary>
    private float sleepTime;
    /// <summary>
    /// Spawn interval for the wave markers while sleeping; the second timer is the blink interval
    /// of the warning sprite.
    /// </summary>
    private float sleepMessageTimer = 0.35f;
    private float sleepMessageTime;
    private float sleepMessageTimer2 = 0.1f;
    private float sleepMessageTime2;
    //攻击记录
    private bool isAttack;
    /// <summary>
    /// Once the sleep expires this stays true until animation event 0 clears it, keeping state at
    /// Look.
    /// </summary>
    private bool isLook;
    /// <summary>
    /// Set every 2 s by AttackAction and used up by one attack.
    /// </summary>
    private bool isCool;
    private float attackCoolTimer = 2f;
    private float attackCoolTime;
    //射击Trans
    private Transform topTrans;
    //射线管理
    private Transform rayTrans;
    //看到特效
    private GameObject lookMessageObj;
    //看到特效表现
    private SpriteRenderer lookMessageSpriteRenderer;
    //攻击目标
    private Transform attackTrans;
    //子弹挂接点
    private GameObject attackBulletObj;
    //Dragon移动速度
    private float moveSpeed = 15f;
    //龙是否看着玩家
    private bool isLookAttack;
    //Audio
    private AudioSource audioSource;
	// Use this for initialization
	void Start ()
    {
        anim = GetComponent<Animator>();
        body = GetComponent<Rigidbody2D>();
        rayTrans = GameObject.Find("DragonBase/RayPos").GetComponent<Transform>();
        lookMessageObj = Resources.Load<GameObject>("Prefabs/LookMessage");
        topTrans = transform.Find("TopPos").GetComponent<Transform>();
        attackBulletObj = Resources.Load<GameObject>("Prefabs/DragonBullet");
        lookMessageSpriteRenderer = transform.Find("LookMessage2").GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
        audioSource.Stop();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(isAttack)
        {
            AttackAction();
        }
        else
        {
            NormalAction();
            SpecialAction();
        }
        UpdateAnimationState();
    }

    //正常情况下的动作
    private void NormalAction()
    {
        
        if (!isLook)
        {
            sleepTime += Time.deltaTime;
            if(sleepTime >= sleepTimer)
            {
                sleepTime = 0f;
                isLook = true;
                sleepTimer = Random.Range(4.5f, 6.5f);
                lookMessageSpriteRenderer.enabled = true;
            }
            else
            {
                state = Sleep;    
            }
        }
        
        if(isLook)
        {
            state = Look;
        }

    }
    //攻击时候的龙的动作
    private void AttackAction()
    {
        bool attackState = false;
        attackCoolTime += Time.deltaTime;
        if(attackCoolTime>=attackCoolTimer)
        {
            attackCoolTime = 0f;
            isCool = true;
        }

        // Scans a 52-unit horizontal line centred on RayPos, twice the width used to spot the
        // player, so the chase reaches further out.
        Vector3 rayVector3 = new Vector3(26f, 0, 0);
        Debug.DrawLine(rayTrans.position - rayVector3, rayTrans.position + rayVector3, Color.red);
        RaycastHit2D[] rayHit2D = Physics2D.LinecastAll(rayTrans.position-rayVector3, rayTrans.position + rayVector3);
        if (rayHit2D.Length>0)
        {
            for(int i = 0;i<rayHit2D.Length;i++)
            {
                if(rayHit2D[i].collider.tag == "Player")
                {
                    Debug.Log("龙发现玩家2");
                    attackTrans = rayHit2D[i].collider.transform;
                    attackState = true;
                    break;
                }
            }
        }
        if(attackState)
        {
            // Between cool-downs, velocity and state are left as they were.
            if(isCool)
            {
                // Rotation 0 has transform.right along +x, so right * -1 moves left; rotation 180
                // flips right to -x and the same formula moves right, toward a player on that
                // side.
                if (attackTrans.position.x > transform.position.x)
                {
                    transform.rotation = Quaternion.Euler(0, 180, 0);
                }
                else
                {
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                }

                // The dragon closes in until within 8 units, then stops and starts one attack,
                // which needs a new cool-down before the next.
                if (Mathf.Abs(attackTrans.position.x - transform.position.x) > 8f)
                {
                    body.velocity = transform.right * -1 * moveSpeed;
                    state = Move;
                    Debug.Log("龙移动");
                }
                else
                {
                    body.velocity = Vector2.zero;
                    state = Attack;
                    isCool = false;
                    Debug.Log("龙攻击");
                }
            }
        }
        else
        {
            // The player is lost, so the dragon heads back to RayPos; within 0.3 units it faces
            // the default way, sleeps and leaves attack mode.
            if (transform.position.x > rayTrans.position.x)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            
            if (Mathf.Abs(transform.position.x - rayTrans.position.x) > 0.3f)
            {
                body.velocity = transform.right * -1 * moveSpeed;
                state = Move;
                Debug.Log("龙回巢穴");
            }
            else
            {
                body.velocity = Vector2.zero;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                state = Sleep;
                isAttack = false;
            }
        }
    }

    //发现恶魔时
    private void SpecialAction()
    {
        if(state==Sleep)
        {
            // During the last 2.5 s of sleep the warning sprite toggles every 0.1 s;
            // sleepMessageTime is zeroed here each frame, so marker spawning below only happens
            // before this window.
            if(sleepTime >= sleepTimer-2.5f)
            {
                sleepMessageTime = 0f;
                sleepMessageTime2 += Time.deltaTime;
                if(sleepMessageTime2>sleepMessageTimer2)
                {
                    sleepMessageTime2 = 0f;
                    lookMessageSpriteRenderer.enabled = !lookMessageSpriteRenderer.enabled;
                }
            }
            sleepMessageTime += Time.deltaTime;
            if(sleepMessageTime>=sleepMessageTimer)
            {
                sleepMessageTime = 0f;
                // Every 0.35 s two LookMessage objects are spawned at RayPos, one sent each way
                // with value 13.
                GameObject lookMessageObj_01 = Object.Instantiate(lookMessageObj, rayTrans.position, rayTrans.rotation);
                GameObject lookMessageObj_02 = Object.Instantiate(lookMessageObj, rayTrans.position, rayTrans.rotation);
                lookMessageObj_01.GetComponent<LookMessage>().SetMove(13, true);
                lookMessageObj_02.GetComponent<LookMessage>().SetMove(13, false);
            }
        }
    }

    //动画状态
    void UpdateAnimationState()
    {
        if (state != oldState)
        {
            anim.SetInteger("State", state);
            oldState = state;
        }
    }

    //动画接口
    public void OnAnimationEvents(int index)
    {
        // Event 0 ends a look, 1 scans for the player, 3 fires the bullet.
        switch(index)
        {
            case 0:
                isLookAttack = false;
                isLook = false;
                break;
            case 1:
                // isLookAttack keeps event 1 from triggering the attack more than once per look.
                if (!isLookAttack)
                {
                    // Spots the player only within 13 units either side of RayPos.
                    Vector3 rayVector3 = new Vector3(13f, 0, 0);
                    RaycastHit2D[] rayHit2D = Physics2D.LinecastAll(rayTrans.position - rayVector3, rayTrans.position + rayVector3);
                    if (rayHit2D.Length > 0)
                    {
                        for (int i = 0; i < rayHit2D.Length; i++)
                        {
                            if (rayHit2D[i].collider.tag == "Player")
                            {
                                Debug.Log("龙发现玩家");
                                isAttack = true;
                                state = Move;
                                isLookAttack = true;
                                audioSource.loop = false;
                                audioSource.Play();
                                break;
                            }
                        }
                    }
                }
                break;
            case 2:
                break;
            case 3:
                state = Move;
                // Aims at the last player position found by AttackAction; state returns to Move
                // after the shot.
                GameObject attackBulletObjClone = Object.Instantiate(attackBulletObj,topTrans.position,topTrans.rotation);
                attackBulletObjClone.GetComponent<DragonBullet>().SetMove(attackTrans.position - topTrans.position);
                break;
            default: break;
        }
    }
}
