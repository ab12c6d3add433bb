/*
 * Ripening food source. A timer fills a bar over 60 seconds; then the rat turns edible, switches
 * the animator to state 1, plays a sound and reports to FoodManage. Player eats it through
 * getEdibility and DoEat, which restarts the cycle, and SetPos slides it between its start point
 * and a point 8 units below.
 */
using UnityEngine;
using UnityEngine.UI;
public class Rat : MonoBehaviour
{
    public static Rat instance;

    private Animator anim;
    private int state;
    private int stateOld = -1;
    //移动管理
    private bool isChangPos;
    private Vector3 targetPos;
    private Vector3 startPos;
    private Vector3 changPos;
    //果实成熟管理
    private float edibilityTimer = 60;
    private float edibilityTime;
    private bool isEdibility;
    //果实成熟读条-----
    private Image timeImage;
    //---------
    //声音管理
    private AudioSource audioSource;
    private AudioClip edibilityClip;
    //-----

    //返回果实管理
    public bool getEdibility { get { return isEdibility; } }
    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        timeImage = transform.Find("TimeCanvas/Time").GetComponent<Image>();
        audioSource = GetComponent<AudioSource>();
        edibilityClip = Resources.Load<AudioClip>("Sound/flower");
        startPos = transform.position;
        changPos = new Vector3(transform.position.x, transform.position.y - 8, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        //果实成熟计时管理---
        if (!isEdibility)
        {
            edibilityTime += Time.deltaTime;
            if (edibilityTime >= edibilityTimer)
            {
                edibilityTime = edibilityTimer;
                isEdibility = true;
                state = 1;
                // Reported once per ripening, since this block only runs while isEdibility is
                // false.
                FoodManage.instance.SetFoodMatureMessage(5);

                audioSource.clip = edibilityClip;
                audioSource.loop = false;
                audioSource.Play();
            }
        }
        //---

        //果实成熟读条计时管理---
        timeImage.fillAmount = edibilityTime / edibilityTimer;

        if (state != stateOld)
        {
            anim.SetInteger("State", state);
            stateOld = state;
        }

        if (isChangPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * 10);
            // MoveTowards lands exactly on the target, so this equality ends the slide; at 10
            // units per second the 8-unit drop takes 0.8 s.
            if (transform.position == targetPos) { isChangPos = false; }
        }
    }
    //设置位置
    public void SetPos(bool isStart)
    {
        if (isStart) { targetPos = startPos; }
        else { targetPos = changPos; }
        isChangPos = true;
    }
    //被吃后回归
    public void DoEat()
    {
        state = 0;
        edibilityTime = 0;
        isEdibility = false;
    }
    //管理生成初始化
    public void GenerateInit()
    {
        // Filling the timer makes the next Update ripen the rat at once.
        edibilityTime = edibilityTimer;
    }
}
