/*
 * A flower that becomes edible 20 seconds after a reset, showing progress on a fill image,
 * reporting 3 to FoodManage and playing a sound; DoEat restarts the wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flower : MonoBehaviour {
    /// <summary>
    /// Each Flower's Awake assigns this, so with several flowers it holds the last one to wake.
    /// </summary>
    public static Flower instance;

    private Animator anim;

    private Image timeImage;

    //状态更新
    private int stateOld = -1;
    /// <summary>
    /// state starts at 0 while stateOld is -1, so the first Update always sends the state to the
    /// Animator.
    /// </summary>
    private int state;

    //探索适宜时间
    private float edibilityTimer = 20f;
    private float edibilityTime;

    //是否适宜
    private bool isEdibility;
    
    //属性
    public bool getEdibility { get { return isEdibility; } }

    //声音
    private AudioSource audioSource;
    private AudioClip edibilityClip;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();

        timeImage = transform.Find("TimeCanvas/Time").GetComponent<Image>();
        audioSource = GetComponent<AudioSource>();
        edibilityClip = Resources.Load<AudioClip>("Sound/flower");
    }
	
	// Update is called once per frame
	void Update () {
        if (!isEdibility)
        {
            edibilityTime += Time.deltaTime;
            // The time is clamped so the fill stays at 1.
            if (edibilityTime >= edibilityTimer)
            {
                edibilityTime = edibilityTimer;
                isEdibility = true;
                state = 1;
                FoodManage.instance.SetFoodMatureMessage(3);
                audioSource.clip = edibilityClip;
                audioSource.loop = false;
                audioSource.Play();
            }
        }

        timeImage.fillAmount = edibilityTime / edibilityTimer;


        if (state != stateOld)
        {
            anim.SetInteger("State", state);
            stateOld = state;
        }
    }

    public void DoEat()
    {
        state = 0;
        edibilityTime = 0;
        isEdibility = false;
    }

    //开始创建时的初始化
    public void GenerateInit()
    {
        // Unlike Egg, a reset flower starts unripe and needs the full 20 s.
        edibilityTime = 0;
        DoEat();
    }
}
