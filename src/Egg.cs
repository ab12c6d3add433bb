/*
 * A single growing egg whose fill image shows 60 seconds of growth; when full it turns mature,
 * reports 2 to FoodManage and plays its sound, and DoEat sets it back to the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Egg : MonoBehaviour {
    public static Egg instance;

    private Animator anim;
    private Image timeImage;

    private int state;
    private int oldState;

    //探索生长时间
    private float growupTimer = 60f;
    private float growupTime;

    //是否被吃掉
    private bool isEat;
    //属性
    public bool getEat { get { return isEat; } }

    //声音
    private AudioSource audioSource;
    private AudioClip edibilityClip;

    //状态指令
    const int Prime = 0;
    const int Mature = 1;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        timeImage = transform.Find("TimeCanvas/Time").GetComponent<Image>();
        audioSource = GetComponent<AudioSource>();
        edibilityClip = Resources.Load<AudioClip>("Sound/egg");
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(!isEat)
        {
            growupTime += Time.deltaTime;
            if(growupTime >= growupTimer)
            {
                // Here isEat means ready to be eaten; growth stops until DoEat clears it.
                isEat = true;
                state = Mature;
                FoodManage.instance.SetFoodMatureMessage(2);
                audioSource.clip = edibilityClip;
                audioSource.loop = false;
                audioSource.Play();
            }
        }

        timeImage.fillAmount = growupTime / growupTimer;

        if(state!=oldState)
        {
            anim.SetInteger("State", state);
            oldState = state;
        }
    }

    //被吃掉
    public void DoEat()
    {
        state = Prime;
        growupTime = 0f;
        isEat = false;
    }

    //开始创建时间的初始化尽可能模拟瞬时间创建
    public void GenerateInit()
    {
        // Setting the clock to full makes the next Update mature the egg at once if it is still
        // growing.
        growupTime = growupTimer;
    }
}
