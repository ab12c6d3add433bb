/*
 * Runs the game's wave loop as a singleton. In run status, each frame it reads the player's HP as
 * the wave score, checks for an early clear and two demon attack checkpoints, advances the 60 s
 * wave clock, refreshes the UI and pushes the demon's Animator state. At 30 s into a wave it
 * teleports the player to one of five special points and switches to special status; no point
 * repeats until all five have been used. A cleared wave pauses time behind tip 0, and closing that
 * tip lets GotoNextPass set up the next wave. A missed target at the deadline shows the loss
 * screen, five clears show the win screen, and after either one Space or the restart button
 * carries on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Demon : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other scripts reach the demon through Demon.instance; a later Awake on
    /// another Demon would replace it.
    /// </summary>
    public static Demon instance;
    // 游戏状态
    private GameStatus gameStatus;
    //游戏是否安装了玩法去游戏
    private bool isEat;
    //当前波的持续时间
    private int currentPassTimer = 60;
    /// <summary>
    /// Seconds elapsed in the current wave; the wave ends when it reaches currentPassTimer (60) and
    /// the special teleport fires at specialPassTimer (30).
    /// </summary>
    private float currentPassTime;
    //波的特殊时间
    private int specialPassTimer = 30;
    //是否是特殊传送
    private bool isSpecialTransmit = true;
    //是否重启游戏
    private bool isRestGame = false;
    //玩家的位置
    private Transform playerTrans;
    //特殊传送
    private Transform[] transmitSpecial = new Transform[5];
    //特殊传送点使用记录
    private int[] numberUsed = new int[5];
    //玩家波记录位置缓存
    private Vector3 playerPosBuf;
    //波数/波索引
    private int passCount;
    /// <summary>
    /// Next attack checkpoint in ScoreMonitor: 0 for the one-third mark, 1 for two-thirds, 2 once
    /// both are done; it is reset at every wave start.
    /// </summary>
    private int passIndex;
    //每波的需要的分数
    private float passNeedScore = 15f;
    /// <summary>
    /// Wave score, copied from the player's HP each run frame and cleared by GotoNextPass.
    /// </summary>
    private float passCurrentScore;
    //每波的分数工厂
    private float[] scoreFactory = new float[8];
    //玩家死后的传送点
    private Transform playerRestTrans;
    //游戏画面的对象
    private Text passCurrentScoreText;
    private Text passNeedScoreText;
    private Text currentPassTimeText;
    private Text passCountText;
    private Image gameOverImage;
    private Sprite[] gameOverSprites = new Sprite[2];
    private RectTransform tipButton;
    public RectTransform restButtomRectTransform;
    //Tip提示系统
    //提示图片
    private Image tipImage;
    private Sprite[] tips = new Sprite[6];
    //是否提示
    private bool isTip;
    //提示索引
    private int tipIndex;
    //提示阅读时间
    private float tipTimer = 1f;
    /// <summary>
    /// Tip clock, advanced by a fixed step per frame because a tip pauses time.
    /// </summary>
    private float tipTime;
    //动画状态
    private Animator anim;
    private int state;
    /// <summary>
    /// Starts at 100, unlike state's initial 0, so the first UpdateStatus always sends the state to
    /// the Animator.
    /// </summary>
    private int oldeState = 100;
    //音效
    private AudioSource audioSource;
    private AudioClip demonEatClip;
    private AudioClip demonAttackClip;
    private AudioClip gameoverSucceedClip;
    private AudioClip gameoverFailClip;

    //属性接口
    public GameStatus getGameStatus { get { return gameStatus; } }
    public Vector3 getPlayerPosBuf { get { return playerPosBuf; } }
    public float getPassCurrentScore { get { return passCurrentScore; } }
    public float getPassNeedScore { get { return passNeedScore; } }
    public bool getIsTip { get { return isTip; } }

    // Use this for initialization
    void Awake ()
    {
        instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        // Scene objects are found by path and name, so they must exist when this runs; the restart
        // button starts hidden and the tip button shown.
        anim = GetComponent<Animator>();
        playerRestTrans = GameObject.Find("TransmitPos/Transmit_0").GetComponent<Transform>();
        restButtomRectTransform = GameObject.Find("Canvas/GameOver/GameOverButton").GetComponent<RectTransform>();
        restButtomRectTransform.gameObject.SetActive(false);
        playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
        passCurrentScoreText = transform.Find("DemonTimeCanvas/Score/CurrentScore").GetComponent<Text>();
        passNeedScoreText = transform.Find("DemonTimeCanvas/Score/NeedScore").GetComponent<Text>();
        currentPassTimeText = GameObject.Find("Canvas/GameTime/PassTime").GetComponent<Text>();
        passCountText = GameObject.Find("Canvas/GameTime/PassCount").GetComponent<Text>();
        tipButton = GameObject.Find("Canvas/TipButton").GetComponent<RectTransform>();
        tipButton.gameObject.SetActive(true);
        gameOverImage = GameObject.Find("Canvas/GameOver").GetComponent<Image>();
        gameOverImage.enabled = false;
        // Index 0 is the win picture and index 1 the loss picture, matching GameStatusSucceed and
        // GameStatusFail.
        gameOverSprites[0] = Resources.Load<Sprite>("Sprites/GameStatus/GameOver_Succ");
        gameOverSprites[1] = Resources.Load<Sprite>("Sprites/GameStatus/GameOver_Fail");
        for(int i = 0;i<transmitSpecial.Length;i++)
        {
            // Special points i = 0..4 map to Transmit_9..Transmit_13, e.g. i = 2 loads
            // Transmit_11.
            transmitSpecial[i] = GameObject.Find("TransmitPos/Transmit_"+(i+9)).GetComponent<Transform>();
        }
        for(int i=0;i<numberUsed.Length;i++)
        {
            // -1 marks a free slot in the record of used special points.
            numberUsed[i] = -1;
        }
        //Tip
        tipImage = GameObject.Find("Canvas/Tip").GetComponent<Image>();
        tipImage.enabled = false;
        for (int i = 0; i < tips.Length; i++)
        {
            // Tip sprites SpecialTip0..SpecialTip5; TipAction indexes this array, so valid tip
            // indices are 0 to 5.
            tips[i] = Resources.Load<Sprite>("Sprites/Tip/SpecialTip" + i);
        }
        audioSource = GetComponent<AudioSource>();
        demonEatClip = Resources.Load<AudioClip>("Sound/demonEat");
        demonAttackClip = Resources.Load<AudioClip>("Sound/demonAttack");
        gameoverSucceedClip = Resources.Load<AudioClip>("Sound/game_Succeed");
        gameoverFailClip = Resources.Load<AudioClip>("Sound/game_fail");
        // Wave targets, looked up by passCount in GetCurrentPassNeedScore; the first wave uses the
        // field's initial 15, which matches entry 0.
        scoreFactory[0] = 15;
        scoreFactory[1] = 18;
        scoreFactory[2] = 23;
        scoreFactory[3] = 28;
        scoreFactory[4] = 33;
        scoreFactory[5] = 34;
        scoreFactory[6] = 125f;
        scoreFactory[7] = 130f;
        //FoodInit
        FoodGenerateInit();
    }

    void FixedUpdate()
    {
    }
	
	// Update is called once per frame
	void Update () {
        Logic();
        // Pressing O pushes the wave clock forward 8 seconds, bringing the special teleport and
        // the wave end closer.
        if(Input.GetKeyDown(KeyCode.O))
        {
            currentPassTime += 8;
        }
    }

    /// <summary>
    /// The status checks are separate ifs, so a status set in one block lets a later block run in
    /// the same frame, e.g. a tip raised in run already ticks once in the special block.
    /// </summary>
    void Logic()
    {
        if (gameStatus == GameStatus.run)
        {
            // The score is read before ScoreMonitor compares it with the target.
            UpdatePlayerMessage();
            ScoreMonitor();
            PassTimeCount();
            PassMessageShow();
            UpdateStatus();
        }

        if (gameStatus == GameStatus.stop)
        {
            if (Input.GetKeyDown(KeyCode.Space)||isRestGame)
            {
                isRestGame = false;
                    
                // After the fifth cleared wave a restart loads scene 1; the rest of this block
                // still runs in this frame.
                if (passCount == 5)
                {
                    SceneManager.LoadScene(1);
                }
                gameOverImage.enabled = false;
                restButtomRectTransform.gameObject.SetActive(false);
                tipButton.gameObject.SetActive(true);
                // GotoNextPass runs before status returns to run, so the first run frame already
                // sees the new target and a zero clock.
                GotoNextPass();
                gameStatus = GameStatus.run;
                Time.timeScale = 1f;
            }
        }

        if(gameStatus == GameStatus.special)
        {
            if(isTip==true)
            {
                // Time.deltaTime is zero while timeScale is 0, so the tip clock advances a fixed
                // 0.016 per frame: with tipTimer 1 the tip closes on the 63rd frame.
                tipTime += 0.016f;
                if(tipTime>=tipTimer)
                {
                    tipTime = 0f;
                    tipImage.enabled = false;
                    Time.timeScale = 1f;
                    isTip = false;
                    // Tip 0 follows a cleared wave and starts the next one; tips 1 to 5 end a
                    // special teleport by putting the player back at the position saved before it.
                    switch(tipIndex)
                    {
                        case 0:
                            GotoNextPass();
                            Demon.instance.SetGameStatus(GameStatus.run);
                            break;
                        case 1:
                            Player.instance.SetPlayerUnableControl(true, 0.05f);
                            Demon.instance.SetGameStatus(GameStatus.run);
                            playerTrans.position = getPlayerPosBuf;
                            break;
                        case 2:
                            Player.instance.SetPlayerUnableControl(true, 0.05f);
                            Demon.instance.SetGameStatus(GameStatus.run);
                            playerTrans.position = getPlayerPosBuf;
                            break;
                        case 3:
                            Player.instance.SetPlayerUnableControl(true, 0.05f);
                            Demon.instance.SetGameStatus(GameStatus.run);
                            playerTrans.position = getPlayerPosBuf;
                            break;
                        case 4:
                            Player.instance.SetPlayerUnableControl(true, 0.05f);
                            Demon.instance.SetGameStatus(GameStatus.run);
                            playerTrans.position = getPlayerPosBuf;
                            break;
                        case 5:
                            Player.instance.SetPlayerUnableControl(true, 0.05f);
                            Demon.instance.SetGameStatus(GameStatus.run);
                            playerTrans.position = getPlayerPosBuf;
                            break;
                        default: break;
                    }
                }  
            }      
        }
        
    }

    /// <summary>
    /// Called by the restart button; the flag is consumed by the stop branch of Logic the next time
    /// it runs.
    /// </summary>
    public void OnButtonEvent()
    {
        Debug.Log("RestGame");
        isRestGame = true;
    }

    //玩家状态信息获取
    void UpdatePlayerMessage()
    {
        // The wave score is the player's current HP from PlayerManage, re-read every run frame.
        passCurrentScore = PlayerManage.instance.getPlayerHp;
    }

    //状态管理
    void UpdateStatus()
    {
        if (state != oldeState)
        {
            // Only changes are sent, so the Animator parameter is not rewritten every frame.
            anim.SetInteger("State", state);
            oldeState = state;
        }
    }

    //动画接口
    public void OnAnimationEvents(int index)
    {
        // Animation event 0 returns the demon to state 0, leaving the attack state set in
        // ScoreMonitor.
        switch(index)
        {
            case 0:
                state = 0;
                break;
            default: break;
        }
    }

    //波时间记录
    void PassTimeCount()
    {
        // Advances the wave clock and handles its two deadlines: the wave end at currentPassTimer
        // and the one special teleport at specialPassTimer.
        currentPassTime += Time.deltaTime;
        if(currentPassTime >= currentPassTimer)
        {
            // The clock, checkpoints and teleport flag are reset before the score is judged.
            passIndex = 0;
            currentPassTime = 0f;
            isSpecialTransmit = true;
            bool isEnd = false;
            // With five waves already cleared nothing more is judged here; ScoreMonitor reports
            // the win instead.
            if(passCount>=5)
            {
                Debug.Log("波数达到最大passCount：" + passCount + ",游戏通关!");
                isEnd = true;
            }
            if(!isEnd)
            {
                // Reaching the target at the deadline counts as a clear: score 20 against target
                // 18 raises passCount and shows tip 0, while 17 ends the game as a loss.
                if (passCurrentScore >= passNeedScore)
                {
                    passCount++;
                    if (passCount < 5)
                    {
                        TipAction(0);
                    }
                }
                else
                {
                    GameStatusFail();
                }
            }
        }

        //特殊计算
        if(isSpecialTransmit)
        {
            if (currentPassTime >= specialPassTimer)
            {
                isSpecialTransmit = false;
                // Special status stops the run branch of Logic and freezes the wave clock until a
                // tip, such as the one Foam raises through TipAction, brings play back.
                gameStatus = GameStatus.special;
                // When no slot holds -1, all five points have been used, so the record is cleared
                // and every point becomes available again.
                if (System.Array.IndexOf(numberUsed, -1) < 0)
                {
                    for (int n = 0; n < numberUsed.Length; n++)
                    {
                        numberUsed[n] = -1;
                    }
                }
                int weiZhi = 0;
                bool isRandomNumber = true;
                // Draws 0 to 4 until it finds one not in numberUsed; the reset above keeps at
                // least one free, so the loop ends.
                while (isRandomNumber)
                {
                    bool isUnused = false;
                    int index = Random.Range(0, 5);
                    Debug.Log("index:" + index);
                    // isUnused ends true only if no slot equals index, since a match sets it false
                    // and breaks.
                    for (int k = 0; k < numberUsed.Length; k++)
                    {
                        if (numberUsed[k] != index)
                        {
                            isUnused = true;
                        }
                        else
                        {
                            isUnused = false;
                            break;
                        }
                    }
                    if (isUnused)
                    {
                        isRandomNumber = false;
                        // Stores the draw in the first free slot: after uses 3 and 0 the record is
                        // [3, 0, -1, -1, -1], and a draw of 1 goes into slot 2.
                        for (int m = 0; m < numberUsed.Length; m++)
                        {
                            if (numberUsed[m] == -1)
                            {
                                numberUsed[m] = index;
                                break;
                            }
                        }
                        weiZhi = index;
                        Debug.Log("weiZhi:" + weiZhi);
                    }
                }
                Player.instance.SetPlayerUnableControl(true, 0.05f);
                // The position is saved before the jump so a later tip 1 to 5 can restore it.
                playerPosBuf = playerTrans.position;
                playerTrans.position = transmitSpecial[weiZhi].position;
            }
        }
    }

    /// <summary>
    /// Starts the wave given by passCount: clears the clock, checkpoints and score, takes the new
    /// target, passes the wave number on, puts the player at Transmit_0 and resets the food.
    /// </summary>
    void GotoNextPass()
    {
        passIndex = 0;
        currentPassTime = 0f;
        isSpecialTransmit = true;
        passCurrentScore = 0f;
        // Must come after any passCount change, since the target is looked up by passCount.
        GetCurrentPassNeedScore();
        GameCourse.instance.SetState(passCount);
        TransmitLord.instance.SetTransmitInit(2);
        Camera.instance.SetPassAction();
        PlayerManage.instance.PlayerHurt(1000);
        Player.instance.SetPlayerPos(playerRestTrans.position);
        FoodGenerateInit();
    }

    public void SetGameStatus(GameStatus state)
    {
        gameStatus = state;
    }

    //获取当前波需要的分数
    void GetCurrentPassNeedScore()
    {
        // passCount 2 gives 23; the table needs an entry for every passCount this is called with.
        passNeedScore = scoreFactory[passCount];
    } 

    //页面信息
    void PassMessageShow()
    {
        // Remaining seconds are truncated: at 12.7 s into a 60 s wave the text shows 48.
        int remainTime = currentPassTimer - (int)currentPassTime;
        currentPassTimeText.text = remainTime.ToString();
        int currentScore = (int)passCurrentScore;
        passCurrentScoreText.text = currentScore.ToString();
        int needScore = (int)passNeedScore;
        passNeedScoreText.text = needScore.ToString();
        // Waves are shown counting from 1.
        passCountText.text = (passCount + 1).ToString();
    }

    //特殊事件
    //特殊Tip提示
    void ScoreMonitor()
    {
        // Each run frame this checks for the win, an early clear and the two demon attack
        // checkpoints.
        if (passCurrentScore >= passNeedScore)
        {
            isEat = false;
        }
        else
        {
            isEat = true;
        }

        // Five cleared waves means success; the return skips the checks below.
        if (passCount >= 5)
        {
            GameStatusSucceed();
            return;
        }

        // An early clear raises passCount; TipAction switches to special, so Logic stops calling
        // this until the tip closes and GotoNextPass has reset the score.
        if (passCurrentScore >= passNeedScore)
        {
            passCount++;
            if (passCount < 5)
            {
                TipAction(0);
            }
        }

        // Checkpoints fall at one and two thirds of the wave: with target 23, the demon attacks at
        // 20 s if the score is below 7 and at 40 s if it is below 14.
        int firstTime = currentPassTimer / 3;
        int firstScore = (int)passNeedScore / 3;
        int secondTime = firstTime * 2;
        int secondScore = firstScore * 2;
        //恶魔攻击
        switch (passIndex)
        {
            case 0:
                if (currentPassTime >= firstTime)
                {
                    if (passCurrentScore >= firstScore)
                    {

                    }
                    else
                    {
                        state = 1;
                        audioSource.clip = demonAttackClip;
                        audioSource.loop = false;
                        audioSource.Play();
                    }
                    // passIndex advances whether or not the demon attacked, so each checkpoint is
                    // judged once per wave.
                    passIndex++;
                }
                break;
            case 1:
                if (currentPassTime >= secondTime)
                {
                    if (passCurrentScore >= secondScore)
                    {

                    }
                    else
                    {
                        state = 1;
                        audioSource.clip = demonAttackClip;
                        audioSource.loop = false;
                        audioSource.Play();
                    }
                    passIndex++;
                }
                break;
            default: break;
        }
    }

    //游戏状态
    public void GameStatusSucceed()
    {
        // Pausing time freezes deltaTime-driven play until a restart sets timeScale back to 1.
        Time.timeScale = 0f;
        gameOverImage.sprite = gameOverSprites[0];
        gameOverImage.enabled = true;
        audioSource.clip = gameoverSucceedClip;
        audioSource.loop = false;
        audioSource.Play();
        GameOver();   
    }

    public void GameStatusFail()
    {
        Time.timeScale = 0f;
        gameOverImage.sprite = gameOverSprites[1];
        gameOverImage.enabled = true;
        audioSource.clip = gameoverFailClip;
        audioSource.loop = false;
        audioSource.Play();
        GameOver();
    }

    //游戏结束
    private void GameOver()
    {
        // Shared end for win and loss: hides the tip, shows the restart button and sets stop so
        // Logic waits for Space or the button.
        tipImage.enabled = false;
        tipButton.gameObject.SetActive(false);
        restButtomRectTransform.gameObject.SetActive(true);
        gameStatus = GameStatus.stop;
        Debug.Log("passCount:" + passCount);
    }

    //Tip
    public void TipAction(int index)
    {
        // Time is paused and special status lets Logic run the tip countdown; the index must be 0
        // to 5 to match the loaded sprites.
        tipIndex = index;
        tipTime = 0f;
        isTip = true;
        gameStatus = GameStatus.special;
        tipImage.sprite = tips[index];
        tipImage.enabled = true;
        Time.timeScale = 0f;
    }
    
    //游戏画面生成食物对象初始化
    public void FoodGenerateInit()
    {
        // Expects three flowers named Flower0 to Flower2 under FlowerBase; each is reset through
        // its own Flower component rather than Flower.instance.
        GameObject[] flower = new GameObject[3];
        for(int i = 0;i<flower.Length;i++)
        {
            flower[i] = GameObject.Find("FlowerBase/Flower" + i);
            flower[i].GetComponent<Flower>().GenerateInit();
        }
        Trees.instance.GenerateInit();
        Egg.instance.GenerateInit();
        Fruit.instance.GenerateInit();
        Rat.instance.GenerateInit();
        Barbarian_Adult.instance.GenerateInit();
    }
}
