/*
 * The apple ripens once: after 10 s in state 0 it moves to state 1, sends AppleMature to
 * FoodManage, plays the trees clip and starts falling toward ApplePickupPos. It moves at 10 units
 * per second only while no Apple already sits under that point. On arrival it parents itself there
 * and asks Trees to spawn the next apple. The state integer is passed to the Animator every frame.
 */
using UnityEngine;

/// <summary>
/// apple:负责苹果的动画表现和逻辑
/// </summary>
public class Apple : MonoBehaviour
{
    private Animator anim;
    private int state;
    private Transform ApplePickupTrans;
    private bool isMove;

    private float edibilityTimer = 10.0f;
    /// <summary>
    /// 保底成熟状态的倒计时
    /// </summary>
    private float edibilityTime;

    private AudioSource audioSource;
    private AudioClip edibilityClip;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        ApplePickupTrans = GameObject.Find("TreesBase/Trees/ApplePickupPos").GetComponent<Transform>();

        audioSource = GetComponent<AudioSource>();
        edibilityClip = Resources.Load<AudioClip>("Sound/trees");
    }

    // Update is called once per frame
    void Update()
    {
        // The 10 s ripening countdown runs once, before the apple falls.
        if (!isMove && state == 0)
        {
            edibilityTime += Time.deltaTime;
            if (edibilityTime >= edibilityTimer)
            {
                edibilityTime = 0;
                state = 1;
                isMove = true;

                FoodManage.instance.SetFoodMatureMessage(App_Model.Message.AppleMature);

                audioSource.clip = edibilityClip;
                audioSource.loop = false;
                audioSource.Play();
            }
        }

        anim.SetInteger("State", state);

        //掉落
        if (isMove)
        {
            bool isSpwan = true;
            // This apple is not yet a child of the pickup point, so it never blocks itself. While
            // another apple is there, it stays put with isMove still true and rechecks every frame
            // until the spot is free.
            Apple apple = ApplePickupTrans.GetComponentInChildren<Apple>();
            if (apple != null)
            {
                isSpwan = false;
                Debug.Log("地上有苹果了，不用掉下去");
            }

            if (isSpwan)
            {
                transform.position = Vector3.MoveTowards(transform.position, ApplePickupTrans.position, Time.deltaTime * 10);
                // Exact equality is reached because MoveTowards returns the target itself once the
                // remaining distance fits in one step.
                if (transform.position == ApplePickupTrans.position)
                {
                    transform.SetParent(ApplePickupTrans);

                    Trees.instance.SpawnApple();

                    isMove = false;
                }
            }
        }
    }
}
