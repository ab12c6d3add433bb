/*
 * The adult is driven from Update. When it is not attacking, it wanders between four BarbarianPos
 * waypoints with 3 s pauses. When an 8-unit linecast in ObserveKid finds the player, it rushes to
 * within 1.5 units and enters Attack; animation events then deal damage and return it to Idle.
 * ObserveKid also scans a 10-unit line for a Barbarian_Kid, and a visible kid cancels attacks and
 * the birth countdown. Otherwise SpwanKid counts to 60 s, spawns a kid at KidPos and sends
 * KidMature, and the Time image fill mirrors that count. AutoLogic, AttackLogic and the animation
 * event all write state, and UpdateState forwards it to the Animator.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 野蛮人：有生子能力
/// </summary>
public class Barbarian_Adult : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so with several adults it refers to the last one awakened.
    /// </summary>
    public static Barbarian_Adult instance;
    private Rigidbody2D body;
    private Animator anim;
    #region 状态机
    private int state;
    /// <summary>
    /// The flag starts true, so state reaches the Animator every frame. After one frame in Attack
    /// it turns false, and only animation event 0 sets it again. The Animator therefore keeps
    /// Attack until that event, even while state changes in between.
    /// </summary>
    private bool isChangState = true;
    /// <summary>
    /// idle状态的移动：4个点之间随机切换
    /// 停顿3秒钟的时间
    /// </summary>
    private float move1Speed = 3;
    private float idleTime;
    private float idleTimer = 3;
    private bool isChangPos;
    /// <summary>
    /// Start fills the array from BarbarianPos/BarbarianPos1 to BarbarianPos4: slot i uses the name
    /// i+1.
    /// </summary>
    private Transform[] barbarianPos = new Transform[4];
    private int move1Index;
    /// <summary>
    /// 攻击状态的移动：快速移动到玩家的附近
    /// </summary>
    private float move2Speed = 5.5f;
    /// <summary>
    /// idle状态
    /// </summary>
    private const int Idle = 0;
    /// <summary>
    /// idle状态的移动
    /// </summary>
    private const int Move1 = 1;
    /// <summary>
    /// 攻击状态的移动
    /// </summary>
    private const int Move2 = 2;
    /// <summary>
    /// 攻击状态
    /// </summary>
    private const int Attack = 3;
    #endregion
    #region 攻击状态下的逻辑
    private float damage = 2;
    /// <summary>
    /// 是否处于攻击CD期
    /// </summary>
    private bool isAttackCool;
    /// <summary>
    /// 攻击CD
    /// </summary>
    private float attackCoolTimer = 5;
    //CD倒计时
    private float attackCoolTime;
    /// <summary>
    /// 是否看见玩家，发起攻击
    /// </summary>
    private bool isAttack;
    /// <summary>
    /// 攻击目标的位置（玩家）
    /// </summary>
    private Transform attackTrans;
    /// <summary>
    /// 每次发起攻击的时候，检查攻击距离
    /// </summary>
    private bool isCoolAttack;
    /// <summary>
    /// 如果攻击和玩家之间的距离小于1，进入冷却阶段，不可进入攻击
    /// </summary>
    private float coolAttackTimer = 1;
    /// <summary>
    /// 攻击冷却中
    /// </summary>
    private float coolAttackTime;
    #endregion
    #region 生成幼崽逻辑
    /// <summary>
    /// 是否处于生成幼崽状态
    /// </summary>
    private bool isSpwanKid;
    /// <summary>
    /// 生成幼崽倒计时
    /// </summary>
    private float spwanKidTimer = 60;
    private float spwanKidTime;
    //幼崽prefab
    private GameObject kidObj;
    //幼崽生成位置
    private Transform spwanKidTrans;
    //生育倒计时UI
    private Image timeImage;
    #endregion

    private AudioSource audioSource;
    private AudioClip spwanKidClip;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        kidObj = Resources.Load<GameObject>("Prefabs/Barbarian_Kid");
        timeImage = transform.Find("TimeCanvas/Time").GetComponent<Image>();
        spwanKidTrans = transform.Find("KidPos").GetComponent<Transform>();

        audioSource = GetComponent<AudioSource>();
        audioSource.Stop();
        spwanKidClip = Resources.Load<AudioClip>("Sound/kid");

        for (int i = 0; i < barbarianPos.Length; i++)
        {
            barbarianPos[i] = GameObject.Find("BarbarianPos/BarbarianPos" + (i + 1)).GetComponent<Transform>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // AttackLogic never changes isAttack, so exactly one of these two branches runs.
        // ObserveKid runs later in the frame, so its detection only takes effect on the next
        // frame.
        if (isAttack)
        {
            AttackLogic();
        }

        if (!isAttack)
        {
            AutoLogic();
        }

        // ObserveKid must run before SpwanKid so that a visible kid zeroes the birth counter and
        // clears isSpwanKid before SpwanKid adds time.
        ObserveKid();
        AttackCool();
        SpwanKid();

        SpwanTimeShow();


        UpdateState();
    }
    /// <summary>
    /// 显示生育倒计时（UI）
    /// </summary>
    private void SpwanTimeShow()
    {
        // Example: after 15 s of counting, the fill is 15 / 60 = 0.25. SpwanKid resets the count
        // to 0 on the frame it spawns, so the fill never exceeds 1.
        timeImage.fillAmount = spwanKidTime / spwanKidTimer;
    }
    /// <summary>
    /// 状态控制器
    /// 从被攻击状态退出回到Idle
    /// </summary>
    private void UpdateState()
    {
        if (isChangState)
        {
            // Only the Attack case changes anything; it turns off further Animator updates until
            // animation event 0.
            switch (state)
            {
                case Idle:
                    break;
                case Move1:
                    break;
                case Move2:
                    break;
                case Attack:
                    isChangState = false;
                    break;
            }

            anim.SetInteger("State", state);
        }
    }

    #region 野蛮人本身的AI逻辑
    /// <summary>
    /// 动画事件
    /// </summary>
    /// <param name="index"></param>
    public void OnAnimationEvents(int index)
    {
        switch (index)
        {
            // This event is the only way out of Attack. It resets state to Idle and turns Animator
            // updates back on.
            case 0://攻击结束帧动画
                state = Idle;
                isChangState = true;
                break;
            case 3://攻击
                // The damage line spans 1.8 units on each side of the adult. There is no break, so
                // every Player-tagged collider on the line calls PlayerHurt once per event.
                Vector3 linePos = new Vector3(1.8f, 0, 0);
                RaycastHit2D[] hitInfo = Physics2D.LinecastAll(transform.position - linePos, transform.position + linePos);
                if (hitInfo.Length > 0)
                {
                    for (int i = 0; i < hitInfo.Length; i++)
                    {
                        if (hitInfo[i].collider.tag == "Player")
                        {
                            Debug.Log("玩家受伤");
                            PlayerManage.instance.PlayerHurt(damage);
                        }
                    }
                }
                break;
        }
    }
    /// <summary>
    /// 野蛮人静息状态下的AI逻辑
    /// </summary>
    private void AutoLogic()
    {
        if (!isChangPos)
        {
            //进入idle状态，等待3秒，然后切换一次随机的点
            idleTime += Time.deltaTime;
            if (idleTime >= idleTimer)
            {
                idleTime = 0;
                state = Move1;
                isChangPos = true;
                int pos;
                // The integer overload excludes the maximum, so pos is 1–99. Values 1–25 pick
                // index 0, 26–50 pick 1 and 51–75 pick 2, each a range of 25. Values 76–99 pick 3,
                // a range of 24.
                pos = Random.Range(1, 100);
                if (pos > 75)
                {
                    move1Index = 3;
                }
                else if (pos > 50)
                {
                    move1Index = 2;
                }
                else if (pos > 25)
                {
                    move1Index = 1;
                }
                else
                {
                    move1Index = 0;
                }
            }
        }

        if (isChangPos)
        {
            //切换一个新的位置
            if (transform.position.x > barbarianPos[move1Index].position.x)
            {
                // A 180° turn about y makes transform.right point toward -x, so the velocity set
                // below follows this facing.
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            // Arrival is within 0.1 on x.
            if (Mathf.Abs(transform.position.x - barbarianPos[move1Index].position.x) > 0.1f)
            {
                // While a pursuit runs, AutoLogic is skipped and isChangPos stays as it was, so
                // the walk to the same waypoint resumes once isAttack clears.
                body.velocity = transform.right * move1Speed;
            }
            else
            {
                body.velocity = Vector2.zero;
                state = Idle;
                isChangPos = false;
            }
        }
    }
    /// <summary>
    /// 观察野蛮人附近是否有野蛮人幼崽
    /// </summary>
    private void ObserveKid()
    {
        bool isFind = false;
        Vector3 linePos = new Vector3(5, 0, 0);
        Vector3 posAdjust = new Vector3(0, 0.5f, 0);
        // The kid check spans 5 units on each side, 0.5 below the adult's position, at a different
        // height and width from the 8-unit player check.
        RaycastHit2D[] hitInfo = Physics2D.LinecastAll(transform.position - linePos - posAdjust, transform.position + linePos - posAdjust);
        if (hitInfo.Length > 0)
        {
            for (int i = 0; i < hitInfo.Length; i++)
            {
                Barbarian_Kid kid = hitInfo[i].collider.GetComponent<Barbarian_Kid>();
                if (kid != null)
                {
                    isFind = true;
                    // Every frame a kid is on the line, the birth countdown is held at zero and
                    // any pursuit or detection cooldown is cancelled.
                    isSpwanKid = false;
                    spwanKidTime = 0;
                    //看到野蛮人幼崽，马上中断所有的行为包括攻击倒计时
                    isAttack = false;
                    isAttackCool = false;
                    attackCoolTime = 0;
                    break;
                }
            }
        }

        if (!isFind)
        {
            // The birth countdown may run whenever no kid is on the line this frame.
            isSpwanKid = true;
            // This counter accumulates only while no player is detected. Five seconds of that start
            // the cooldown, and the next five end it.
            attackCoolTime += Time.deltaTime;
            if (attackCoolTime >= attackCoolTimer)
            {
                attackCoolTime = 0;
                // Player detection stays off while isAttackCool is set; a seen kid also clears it.
                isAttackCool = !isAttackCool;
                // Either toggle cancels a pursuit in progress. While the player stays on the line,
                // the reset below keeps the counter from ever reaching the limit.
                isAttack = false;
            }

            if (!isAttackCool)
            {
                Vector3 attackPos = new Vector3(8, 0, 0);
                // The player check spans 8 units on each side at the adult's own height.
                RaycastHit2D[] attackHit = Physics2D.LinecastAll(transform.position - attackPos, transform.position + attackPos);
                if (attackHit.Length > 0)
                {
                    for (int i = 0; i < attackHit.Length; i++)
                    {
                        if (attackHit[i].collider.tag == "Player")
                        {
                            attackCoolTime = 0;
                            Debug.Log("野蛮人发现玩家，开始发起攻击");
                            isAttack = true;
                            // attackTrans keeps its last value after a pursuit ends; AttackLogic
                            // reads it only while isAttack is true.
                            attackTrans = attackHit[i].collider.transform;
                            break;
                        }
                        else
                        {
                            // A non-player hit listed before the player sets isAttack false, but
                            // the later player hit sets it true again and breaks. If the line hits
                            // nothing, isAttack keeps its previous value.
                            isAttack = false;
                            Debug.Log("玩家已经逃离野蛮人的视线");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 生成野蛮人的幼崽
    /// </summary>
    private void SpwanKid()
    {
        if (isSpwanKid)
        {
            spwanKidTime += Time.deltaTime;

            // The test is strict, so a count of exactly 60 set by GenerateInit spawns after one
            // more frame of counting.
            if (spwanKidTime > spwanKidTimer)
            {
                spwanKidTime = 0;

                Instantiate(kidObj, spwanKidTrans.position, spwanKidTrans.rotation);
                Debug.Log("野蛮人小孩诞生了");

                // ObserveKid sets this true again on the next frame unless the new kid is on its
                // 5-unit line.
                isSpwanKid = false;

                // A birth cancels a pursuit and clears the short post-attack cooldown.
                coolAttackTime = 0;
                isCoolAttack = false;

                isAttack = false;

                FoodManage.instance.SetFoodMatureMessage(App_Model.Message.KidMature);

                audioSource.clip = spwanKidClip;
                audioSource.loop = false;
                audioSource.Play();
            }
        }
    }
    /// <summary>
    /// 攻击逻辑
    /// 要保留一定的距离，不能离攻击对象太近
    /// </summary>
    private void AttackLogic()
    {
        // Within 1.5 units, isCoolAttack is set. AttackCool clears it after just over 1 s, and if
        // the target is still close, state is set to Attack again, so the pattern repeats about
        // once per second.
        if (!isCoolAttack)
        {
            if (transform.position.x > attackTrans.position.x)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            // The adult closes in until within 1.5 units of the target on x, then attacks.
            if (Mathf.Abs(transform.position.x - attackTrans.position.x) > 1.5f)
            {
                body.velocity = transform.right * move2Speed;
                state = Move2;
            }
            else
            {
                body.velocity = Vector2.zero;
                // This only sets state. The Animator receives it through UpdateState, and only
                // while isChangState is true.
                state = Attack;
                coolAttackTime = 0;
                isCoolAttack = true;
            }
        }
    }
    /// <summary>
    /// 攻击CD
    /// </summary>
    private void AttackCool()
    {
        if (isCoolAttack)
        {
            coolAttackTime += Time.deltaTime;
            if (coolAttackTime > coolAttackTimer)
            {
                coolAttackTime = 0;
                isCoolAttack = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// 只在投喂初始果实的时候使用
    /// </summary>
    public void GenerateInit()
    {
        // Setting the count to the 60 s limit fills the UI at once. SpwanKid then spawns on the
        // next Update in which ObserveKid finds no kid; if a kid is visible, ObserveKid zeroes the
        // count and the head start is lost.
        spwanKidTime = spwanKidTimer;
    }
}
