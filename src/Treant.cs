/*
 * Sleeping enemy that wakes from time to time. After a sleep timer it sets animator state 1. Its
 * animation events either put it back to sleep or check the line between RayPoa1 and RayPoa2 for
 * the player, spawning a stationary DemonAttack when one is found. During the last half second of
 * sleep, a message object jitters between two positions as a warning.
 */
using UnityEngine;
using UnityEngine.UI;
public class Treant : MonoBehaviour
{
    private Animator anim;
    private int state;
    private int oldState = -1;
    //检测射线
    private Transform rayTrans1;
    private Transform rayTrans2;
    //攻击位置
    private Transform attackTrans;
    //睡眠时间管理
    private float sleepTimer = 5;
    private float sleepTime;
    private bool isLook;
    //--
    //生成物体管理
    private GameObject attackObj;
    //--
    //消息显示
    private Transform messageTrans;
    private float messageTimer = 0.1f;
    private float messageTime;
    private Vector3 messagePos1;
    private Vector3 messagePos2;
    //--
    //声音管理
    private AudioSource audioSource;
    //--

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
        rayTrans1 = transform.Find("RayPoa1").GetComponent<Transform>();
        rayTrans2 = transform.Find("RayPoa2").GetComponent<Transform>();
        attackTrans = transform.Find("AttackPos").GetComponent<Transform>();
        messageTrans = transform.Find("message").GetComponent<Transform>();
        attackObj = Resources.Load<GameObject>("Prefabs/DemonAttack");
        messagePos1 = new Vector3(-4.6f, -3.04f, 0);
        messagePos2 = new Vector3(-4.6f, -2.74f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        //测试射线
        Debug.DrawLine(rayTrans1.position, rayTrans2.position, Color.red);
        if (!isLook)
        {
            // sleepTime stays at 0 while awake, because it is reset on waking and only grows while
            // isLook is false.
            sleepTime += Time.deltaTime;
            if (sleepTime >= sleepTimer)
            {
                sleepTime = 0;
                //睡眠时间随机
                sleepTimer = Random.Range(5f, 8f);
                //--
                state = 1;
                isLook = true;
            }
        }
        // Warning window: with sleepTimer at 6.3, the message starts jittering at 5.8 s and flips
        // every 0.1 s until waking.
        if(sleepTime >= sleepTimer - 0.5f)
        {
            messageTime += Time.deltaTime;
            if (messageTime >= messageTimer)
            {
                messageTime = 0;
                // Any position other than messagePos1, including the starting one, flips to
                // messagePos1.
                if (messageTrans.localPosition == messagePos1) { messageTrans.localPosition = messagePos2; }
                else { messageTrans.localPosition = messagePos1; }
            }
        }

        //改变状态
        if (state != oldState)
        {
            anim.SetInteger("State", state);
            oldState = state;
        }
    }

    public void OnAnimationEvent(int number)
    {
        switch (number)
        {
            // Event 0 ends the awake phase, so the sleep timer resumes.
            case 0:
                state = 0;
                isLook = false;
                break;
            case 1:
                // Only the first Player hit along the line spawns an attack; break stops further
                // checks.
                RaycastHit2D[] ray = Physics2D.LinecastAll(rayTrans1.position, rayTrans2.position);
                if (ray.Length > 0)
                {

                    for (int i = 0; i < ray.Length; i++)
                    {
                        if (ray[i].collider.tag == "Player")
                        {
                            Debug.Log("树人发现玩家，发出龙卷风");
                            //播放树人音效
                            audioSource.Play();
                            //--
                            GameObject attackObjClone = Instantiate(attackObj, attackTrans.position, attackTrans.rotation);
                            //龙卷风不要动
                            attackObjClone.GetComponent<DemonAttack>().SetMove(false);
                            break;
                        }
                    }
                }
                break;
        }
    }
}
