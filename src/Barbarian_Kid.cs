/*
 * The kid follows the object tagged Barbarian along x with a gap between start and stop distances.
 * When more than 4 units away, it turns toward the adult and walks at 2 units per second; it stops
 * only once within 2 units. Facing is set only when a walk starts, so the velocity along
 * transform.right keeps that direction for the whole walk. oldState limits Animator writes to
 * frames where state changes.
 */
using UnityEngine;

/// <summary>
/// 野蛮人幼崽：跟随野蛮人，没有攻击能力
/// </summary>
public class Barbarian_Kid : MonoBehaviour
{
    private Rigidbody2D body;
    private Animator anim;
    #region 状态机
    private int state;
    private const int Idle = 0;
    private const int Move = 1;

    //逻辑过渡
    private bool isMove;

    private Transform barbarianAdultTrans;

    /// <summary>
    /// -1 matches neither Idle nor Move, so the first frame always sends state to the Animator.
    /// </summary>
    private int oldState = -1;

    private float moveSpeed = 2;
    #endregion
    // Use this for initialization
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        barbarianAdultTrans = GameObject.FindWithTag("Barbarian").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isMove)
        {
            if (Mathf.Abs(transform.position.x - barbarianAdultTrans.position.x) > 4)
            {
                state = Move;
                isMove = true;
                //朝向
                if (transform.position.x > barbarianAdultTrans.position.x)
                {
                    transform.rotation = Quaternion.Euler(0, 180, 0);
                }
                else
                {
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else
            {
                // After a walk ends within 2 units, the next frame lands here and switches the
                // animation back to Idle.
                state = Idle;
            }
        }

        if (isMove)
        {
            if (Mathf.Abs(transform.position.x - barbarianAdultTrans.position.x) > 2)
            {
                // Example: the adult moves 5 units away, the kid starts walking, and it keeps
                // walking until the gap is 2 or less, not just 4.
                body.velocity = transform.right * moveSpeed;
            }
            else
            {
                body.velocity = Vector2.zero;
                isMove = false;
            }
        }

        if (state != oldState)
        {
            anim.SetInteger("State", state);
            oldState = state;
        }
    }
}
