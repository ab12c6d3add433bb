/*
 * The camera normally sits 2 units above the player at z -10, moved every frame. SetPassAction
 * starts a shake lasting autoTimer (0.3 s). During it, every 0.06 s the offset alternates between
 * 2.05 and 1.95, and between flips the camera stays where it was last set instead of following the
 * player. After the 0.3 s it returns to plain following.
 */
using UnityEngine;

/// <summary>
/// camera:摄像机的逻辑
/// </summary>
public class Camera : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so the last camera awakened receives SetPassAction calls.
    /// </summary>
    public static Camera instance;

    private Transform playerTrans;
    private bool isController;
    private float autoTimer = 0.3f;
    /// <summary>
    /// 摄像机的逻辑控制器
    /// 专门负责切换摄像机的镜头
    /// </summary>
    private bool chang;
    /// <summary>
    /// 控制镜头变换的速度
    /// </summary>
    private float changTime;
    /// <summary>
    /// 控制镜头变换的速度
    /// </summary>
    private float changTimer = 0.06f;
    private float autoTime;
    private float flowerSpeed = 120;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isController)
        {
            Vector3 camearPos = new Vector3(playerTrans.position.x, playerTrans.position.y + 2f, -10f);
            transform.position = camearPos;
        }
        else
        {
            changTime += Time.deltaTime;
            if (changTime > changTimer)
            {
                changTime = 0;
                chang = !chang;

                if (chang)
                {
                    Vector3 camearPos = new Vector3(playerTrans.position.x, playerTrans.position.y + 2.05f, -10f);
                    transform.position = camearPos;
                }
                else
                {
                    Vector3 camearPos = new Vector3(playerTrans.position.x, playerTrans.position.y + 1.95f, -10f);
                    transform.position = camearPos;
                }
            }

            // autoTime is not reset by SetPassAction, so calling it again during a shake does not
            // extend the shake.
            autoTime += Time.deltaTime;
            if (autoTime > autoTimer)
            {
                autoTime = 0;
                isController = false;
            }
        }
    }
    /// <summary>
    /// 特殊情况例如：吃果实或者被伤害的时候启动摇晃动画
    /// </summary>
    public void SetPassAction()
    {
        isController = true;
    }
}
