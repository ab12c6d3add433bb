/*
 * Keeps the player's HP and its UI. PlayerHurt and PlayerAdditional change a target value. Each
 * running frame, the displayed HP slides toward that target and fills the HP bar against a maximum
 * read from Demon's pass score. Hurt and heal calls also spawn effect prefabs parented to the
 * player, and hurt calls may play a sound. The class also toggles the tip image together with a
 * time pause, and swaps the level-name sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManage : MonoBehaviour
{
    //管理动态加载图片
    private Sprite[] sprites = new Sprite[12];
    private Sprite[] tipKas = new Sprite[12];
    //玩家Hp标签
    private float playerHp;
    /// <summary>
    /// Returns the displayed HP, which lags behind changes until PlayerMessage catches up.
    /// </summary>
    public float getPlayerHp { get { return playerHp; } }
    /// <summary>
    /// Target HP that hurt and heal change at once; playerHp moves toward it for display.
    /// </summary>
    private float playerHpTemp;
    //玩家最大HP
    private float playerMaxHp;
    //自动消耗玩家HP
    //---
    private float autoAcTimer = 2;
    private float autoAcValue = 1;
    private float autoAcTime;
    //---
    //传入PassName
    private Image passNameImage;
    /// <summary>
    /// Starts outside the 0–11 sprite range, so the first SetPassName call always assigns a sprite.
    /// </summary>
    private int oldPassNameIndex = 100;
    //---
    //HP UI
    private Image playerHpImage;
    private Text playerHpText;
    private Text playerHpMaxText;
    //---
    //玩家特效
    private Transform playerTrans;
    private GameObject playerEatTeXiao;
    private GameObject playerHurtTeXiao;
    //---
    //声音管理
    private AudioSource audioSource;
    private AudioClip playerHurtClip;
    //---
    //提示按钮管理
    private bool isTipKas;
    private Image tipKasImage;
    //场景ID
    private int sceneId;
    //---
    //管理实例
    public static PlayerManage instance;
    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
        playerHpImage = GameObject.Find("Canvas/Hp/HpBackground/HpValue").GetComponent<Image>();
        playerHpText = GameObject.Find("Canvas/Hp/HpBackground/HpText").GetComponent<Text>();
        playerHpMaxText = GameObject.Find("Canvas/Hp/HpBackground/HpMaxText").GetComponent<Text>();
        passNameImage = GameObject.Find("Canvas/PassName").GetComponent<Image>();
        playerEatTeXiao = Resources.Load<GameObject>("Prefabs/PlayerEatTeXiao");
        playerHurtTeXiao = Resources.Load<GameObject>("Prefabs/PlayerHurtTeXiao");
        audioSource = GetComponent<AudioSource>();
        playerHurtClip = Resources.Load<AudioClip>("Sound/playerHurt");
        tipKasImage = GameObject.Find("Canvas/TipButton/TipImage").GetComponent<Image>();
        tipKasImage.enabled = false;
        // tipKas[i] holds TipP{i} while sprites[i] holds P{i+1}, so index 0 pairs TipP0 with P1.
        for (int i = 0; i < tipKas.Length; i++){ tipKas[i] = Resources.Load<Sprite>("Sprites/Tip/TipP" + i); }
        for (int i = 0; i < sprites.Length; i++) { sprites[i] = Resources.Load<Sprite>("Sprites/PassName/P" + (i + 1)); }
        playerHpTemp = playerHp;
    }

    // Update is called once per frame
    void Update()
    {
        if(Demon.instance.getGameStatus == GameStatus.run)
        {
            UpdateGetDemonPlayerMessage();

            PlayerMessage();

            Test();
        }
    }
    void Test()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            PlayerHurt(10);
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            PlayerAdditional(10);
        }
    }
    //按下提示按钮
    public void OnTipButtonDowm()
    {
        // Toggle: the first press shows the tip for the current sceneId and sets timeScale to 0,
        // pausing time-scaled updates; the second press hides it and restores 1.
        if (!isTipKas)
        {
            isTipKas = true;
            tipKasImage.sprite = tipKas[sceneId];
            tipKasImage.enabled = true;
            Time.timeScale = 0;
        }
        else 
        {
            isTipKas = false;
            tipKasImage.enabled = false;
            Time.timeScale = 1;
        }
    }
    //自动消耗Hp
    void AutomaticConsumptionHp()
    {
        // Drains autoAcValue HP every autoAcTimer seconds, for example 1 HP every 2 s.
        autoAcTime += Time.deltaTime;
        if (autoAcTime >= autoAcTimer)
        {
            autoAcTime = 0;
            //扣血
            PlayerHurt(autoAcValue);
        } 
    }
    #region 玩家Hp设置
    public void PlayerHurt(float amount)
    {
        playerHpTemp -= amount;
        // At zero, the displayed HP also snaps to 0 at once instead of sliding, and no effect or
        // sound plays.
        if (playerHpTemp <= 0) 
        { 
            playerHpTemp = 0;
            playerHp = 0;
        }
        else 
        {
            //添加受伤特效---
            var hurtTeXiao = Instantiate(playerHurtTeXiao, playerTrans.position, playerTrans.rotation);
            hurtTeXiao.transform.SetParent(playerTrans);
            //---
            //添加声音
            if(amount != autoAcValue && amount!= 5)
            {
                audioSource.clip = playerHurtClip;
                audioSource.loop = false;
                audioSource.Play();
            }
            //---
        }
        //-------
    }
    public void PlayerAdditional(float amount)
    {
        playerHpTemp += amount;
        // Capped at the maximum last read from Demon; the eat effect spawns even when the cap is
        // hit.
        if (playerHpTemp > playerMaxHp)
        { 
            Debug.Log("玩家Hp上限");
            playerHpTemp = playerMaxHp;
        }
        //添加吃东西的特效---
        var eatTeXiao =Instantiate(playerEatTeXiao, playerTrans.position, playerTrans.rotation);
        eatTeXiao.transform.SetParent(playerTrans);
        //------
    }
    #endregion
    #region 
    //更新获取从Demon那里获取与玩家信息有关的数据
    public void UpdateGetDemonPlayerMessage()
    {
        //最大Hp
        playerMaxHp = Demon.instance.getPassNeedScore; 
    }
    #endregion
    #region 玩家状态UI
    void PlayerMessage()
    {
        if(playerHp != playerHpTemp)
        {
            // Moves at 250 HP per second. For example, going from 50 toward 40 with a 0.02 s
            // frame, it shows 45.
            playerHp = Mathf.MoveTowards(playerHp, playerHpTemp, Time.deltaTime * 250);
        }
        float fillAmount = playerHp / playerMaxHp;
        if (fillAmount < 0) { fillAmount = 0; }
        playerHpImage.fillAmount = fillAmount;
        playerHpText.text = ((int)playerHp).ToString();
        playerHpMaxText.text = ((int)playerMaxHp).ToString();
    }
    #endregion
    #region 玩家变化样式
    void PlayerChangeBody()
    {
        // Scale is twice the HP fraction with a floor of 0.7. Half HP gives 1.0, while 20 of 100
        // gives 0.4, which is raised to 0.7.
        float scale = playerHp / playerMaxHp * 2;
        if(scale < 0.7f) { scale = 0.7f; }
        playerTrans.localScale = new Vector3(scale, scale, scale);
    }
    void PlayerDie()
    {
        Debug.Log("玩家死亡");
        //游戏结束方法
        Demon.instance.GameStatusFail();
    }
    #endregion

    public void SetPassName(int index)
    {
        sceneId = index;
        // Stores index as the tip index on every call but reloads the name sprite only when it
        // changes; index must be 0–11 for both arrays.
        if(index != oldPassNameIndex)
        {
            passNameImage.sprite = sprites[index];
            oldPassNameIndex = index;
        }
    }
}
