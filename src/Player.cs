/*
 * Drives the player character. Each frame it reads the on-screen joystick into a left/right
 * velocity and a facing, and maps its state number to sounds and to the animator's "State"
 * integer. Pressing the button enters the spit state, which locks input until the animation raises
 * event 0. Events 1 and 2 spawn a star at EatPos with a 5 HP cost and open the eating window.
 * While that window is open, trigger contacts and a short horizontal linecast turn nearby food
 * into HP through PlayerManage. Other scripts reach it through the static instance to freeze it or
 * move it.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent Player to wake; TransmitLord and TransmitSpecial use it to
    /// call SetPlayerUnableControl.
    /// </summary>
    public static Player instance;

    private Rigidbody2D body;
    private Animator anim;
    public ScrollCircle scrollCircle;

    //玩家获取料理
    private float flowerFood = 1;
    private float appleFood = 2;
    private float eggFood = 8;
    private float fruitFood = 8;
    private float ratFood = 5;
    private float barbarianFood = 5;
    //---
    //管理变身后的玩家移动速度
    private float moveSpeed = 7f;
    //---
    //管理玩家按钮
    private bool isButtom;
    //---
    //管理玩家吃
    private bool doEat;
    //---
    //管理Player动作状态
    private bool changeState;
    private int playerState;
    /// <summary>
    /// Starts at -1 so the first UpdateAniamtion call always applies the current state.
    /// </summary>
    private int playerStateOld = -1;

    //玩家状态
    private const int PlayerIdle = 0;
    private const int PlayerMovement = 1;
    private const int PlayerEat = 2;
    private const int PlayerTu = 3;
    //---
    //管理玩家吐
    private Transform tuTrans;
    //---
    //管理玩家吐特效
    private GameObject starObj;
    //---
    //管理玩家音效
    private AudioSource audioSource;
    private AudioClip playerEatClip;
    private AudioClip playerTuClip;
    private AudioClip playerMoveClip;
    //---
    //管理玩家不能控制
    private bool isUnableControl;
    //不能控制计时
    private float UnableControlTimer = 1;
    /// <summary>
    /// Seconds counted since the freeze began; UnableControl compares it against
    /// UnableControlTimer.
    /// </summary>
    private float UnableControlTime;
    //---

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        scrollCircle = GameObject.Find("Canvas/VirtualRemote").GetComponent<ScrollCircle>();
        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        tuTrans = transform.Find("EatPos").GetComponent<Transform>();
        starObj = Resources.Load<GameObject>("Prefabs/Star");
        audioSource = GetComponent<AudioSource>();
        playerEatClip = Resources.Load<AudioClip>("Sound/playerEat");
        playerTuClip = Resources.Load<AudioClip>("Sound/playerTu");
        playerMoveClip = Resources.Load<AudioClip>("Sound/playerMove");
    }

    // Update is called once per frame
    void Update()
    {
        // While Demon reports a tip, input is skipped, the body is held still and its sound
        // stopped. Because Logic does not run, playerState is left unchanged and no animation
        // change happens until the tip ends.
        if (!Demon.instance.getIsTip)
        {
            Logic();
        }
        else
        {
            body.velocity = Vector2.zero;
            audioSource.Stop();
        }
    }

    /// <summary>
    /// Three gates apply in order. changeState, set on entering eat or spit, blocks everything
    /// until animation event 0. A freeze counts down instead of reading input. isButtom keeps the
    /// joystick from overwriting the spit state set by the button, while UpdateAniamtion still runs
    /// so that state gets applied.
    /// </summary>
    void Logic()
    {
        //变身状态就不能控制玩家
        if (!changeState)
        {
            if (!isUnableControl)
            {
                if (!isButtom)
                {
                    PlayerVirtualRemote();
                }
                UpdateAniamtion();
            }
            else { UnableControl(); }
        }
    }

    #region 设置玩家不能控制
    /// <summary>
    /// Zeroes velocity and restarts the freeze count. With time 0.05 the player ignores input for
    /// about three frames at 60 fps, and animation state is not updated during that time either.
    /// </summary>
    public void SetPlayerUnableControl(bool isUn, float time = 1.0f)
    {
        body.velocity = Vector2.zero;
        UnableControlTime = 0;
        isUnableControl = isUn;
        UnableControlTimer = time;
    }

    void UnableControl()
    {
        UnableControlTime += Time.deltaTime;
        // Example: with time 1 and 0.02 s frames, control returns after roughly 50 frames.
        if (UnableControlTime >= UnableControlTimer)
        {
            UnableControlTime = 0;
            isUnableControl = false;
        }
    }
    #endregion

    //外部设置玩家位置
    public void SetPlayerPos(Vector3 pos)
    {
        transform.position = pos;
    }
    #region 玩家移动
    /// <summary>
    /// Keyboard alternative to the joystick; D is checked after A, so holding both moves right.
    /// </summary>
    void PlayerMove()
    {
        float Xis = 0;
        if (Input.GetKey(KeyCode.A))
        {
            Xis = -1;
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        if (Input.GetKey(KeyCode.D))
        {
            Xis = 1;
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        if (Xis != 0)
        {
            body.velocity = transform.right * moveSpeed;
            playerState = PlayerMovement;
        }
        else
        {
            body.velocity = Vector2.zero;
            playerState = PlayerIdle;
        }
    }

    void PlayerVirtualRemote()
    {
        Vector2 input = scrollCircle.getInput;
        // Dead zone: horizontal input below 0.1 in either direction counts as none, so x = 0.05
        // stops the player and sets Idle.
        if(Mathf.Abs(input.x) >= 0.1f)
        {
            int Xis = -1;
            if (input.x > 0)
            {
                Xis = 1;
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else 
            { 
                Xis = -1;
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            // Speed is always moveSpeed: the stick's size only decides whether to move, and the
            // 180-degree Y rotation flips transform.right to point left.
            body.velocity = transform.right * moveSpeed;
            playerState = PlayerMovement;
        }
        else
        {
            body.velocity = Vector2.zero;
            playerState = PlayerIdle;
        }
    }
    #endregion
    #region 玩家按下按钮变身
    /// <summary>
    /// Called from the UI button. It sets the spit state and isButtom, so the next Logic pass skips
    /// joystick input and UpdateAniamtion starts the spit sound and animation; animation event 0
    /// releases the lock.
    /// </summary>
    public void OnPlayerButton()
    {
        playerState = PlayerTu;
        isButtom = true;
        Debug.Log("按下按钮");
    }
    #endregion
    #region 玩家行为
    /// <summary>
    /// J-key counterpart to OnPlayerButton; it sets only the state, not isButtom.
    /// </summary>
    void PlayerAction()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            playerState = PlayerTu;
        }
    }
    #endregion
    void UpdateAniamtion()
    {
        // Runs only on a state change, so each sound starts once per transition. The looping move
        // clip keeps playing until Idle stops it or another clip replaces it.
        if (playerState != playerStateOld)
        {
            //状态机
            switch (playerState)
            {
                // The states are also the animator "State" values.
                case PlayerIdle:
                    audioSource.Stop();
                    break;
                case PlayerMovement:
                    audioSource.clip = playerMoveClip;
                    audioSource.loop = true;
                    audioSource.Play();
                    break;
                case PlayerEat:
                    audioSource.clip = playerEatClip;
                    audioSource.loop = false;
                    audioSource.Play();
                    body.velocity = Vector2.zero;
                    // Entering eat or spit stops the body and sets changeState, which makes Logic
                    // skip input until animation event 0.
                    changeState = true;
                    break;
                case PlayerTu:
                    audioSource.clip = playerTuClip;
                    audioSource.loop = false;
                    audioSource.Play();
                    body.velocity = Vector2.zero;
                    changeState = true;
                    break;
                default:
                    Debug.Log("default");
                    break;
            }
            //4、更新状态时改变动画状态
            anim.SetInteger("State", playerState);
            //给原先状态赋值
            playerStateOld = playerState;
        }
    }
    //动作事件
    public void OnAnimationEvents(int index)
    {
        // The index comes from events on the animation clips. 0 ends the eat/spit lock, 1 spawns
        // the star and costs 5 HP, and 2 opens the eating window and runs the one-off linecast.
        switch (index)
        {
            case 0:
                // Clearing all three flags returns control. playerState still holds the eat or
                // spit value, so the next joystick read to Idle or Movement counts as a change.
                isButtom = false;
                doEat = false;
                changeState = false;
                break;
            case 1:
                Instantiate(starObj, tuTrans.position, tuTrans.rotation);
                //掉血
                PlayerManage.instance.PlayerHurt(5);
                break;
            case 2:
                doEat = true;
                EatRay();
                break;
            default:
                Debug.Log("default");
                break;
        }
    }

    /// <summary>
    /// Eats only while doEat is set, and each food type is checked on its own. Flowers, eggs, fruit
    /// and rats must report being edible and are reset through DoEat rather than destroyed; stars
    /// and apples are destroyed.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    { 
        if (doEat)
        {
            FoodType food = other.GetComponent<FoodType>();
            if (food != null)
            {
                if (food.foodTypeSelect == foodType.Flower && other.GetComponent<Flower>().getEdibility)
                {
                    Debug.Log("吃到花");
                    other.GetComponent<Flower>().DoEat();
                    PlayerManage.instance.PlayerAdditional(flowerFood);
                }
                if (food.foodTypeSelect == foodType.Star)
                {
                    Debug.Log("吃星星");
                    PlayerManage.instance.PlayerAdditional(5);
                    Destroy(other.gameObject);
                }
                if (food.foodTypeSelect == foodType.Apple)
                {
                    Debug.Log("吃苹果");
                    PlayerManage.instance.PlayerAdditional(appleFood);
                    Destroy(other.gameObject);
                }
                if (food.foodTypeSelect == foodType.Egg && other.GetComponent<Egg>().getEat)
                {
                    Debug.Log("吃龙蛋");
                    PlayerManage.instance.PlayerAdditional(eggFood);
                    other.GetComponent<Egg>().DoEat();
                }
                if (food.foodTypeSelect == foodType.Fruit && other.GetComponent<Fruit>().getEdibility)
                {
                    Debug.Log("吃果子");
                    PlayerManage.instance.PlayerAdditional(fruitFood);
                    other.GetComponent<Fruit>().DoEat();
                }
                // Rat.DoEat clears getEdibility, so a rat that stays in contact over several
                // physics steps feeds the player once per ripening.
                if (food.foodTypeSelect == foodType.Rat && other.GetComponent<Rat>().getEdibility)
                {
                    Debug.Log("吃老鼠");
                    PlayerManage.instance.PlayerAdditional(ratFood);
                    other.GetComponent<Rat>().DoEat();
                }
            }
        }
    }
    //吃射线
    void EatRay()
    {
        // Barbarians are found by a linecast 0.8 units to each side of the player along world X,
        // whatever the facing. This happens only at the moment event 2 fires.
        Vector3 dir = new Vector3(0.8f, 0, 0);
        Debug.DrawLine(transform.position - dir, transform.position + dir, Color.yellow);
        RaycastHit2D[] ray = Physics2D.LinecastAll(transform.position - dir, transform.position + dir);
        if (ray.Length > 0)
        {
            for (int i = 0; i < ray.Length; i++)
            {
                // Only colliders tagged Food whose FoodType is Barbarian are eaten here; each one
                // gives barbarianFood and is destroyed.
                if (ray[i].collider.tag == "Food")
                {
                    FoodType food = ray[i].collider.GetComponent<FoodType>();
                    if (food != null)
                    {
                        if (food.foodTypeSelect == foodType.Barbarian)
                        {
                            Debug.Log("吃野蛮人");
                            PlayerManage.instance.PlayerAdditional(barbarianFood);
                            Destroy(ray[i].collider.gameObject);
                        }
                    }
                }
            }
        }
    }
}
