/*
 * Teleporter with a limited number of uses. While the player stands in its trigger, it picks one
 * of four destinations named Transmit_<number> from the numbers array, moves the player there and
 * decrements the count shown in its text. A pick that matches the previous destination is refused,
 * so the player stays put until a later physics step rolls a different one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransmitLord : MonoBehaviour
{
    public static TransmitLord instance;
    //传送位置
    public int[] numbers = new int[4];
    /// <summary>
    /// Filled in Start from the numbers array; each entry must name an existing object under
    /// TransmitPos, or GetComponent is called on null.
    /// </summary>
    private Transform[] transmitTrans = new Transform[4];
    //---
    //传送
    private int goInto = 2;
    private int oldInto = -1;
    //--- 
    //数字UI
    private Text intoText;
    //---
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        intoText = transform.Find("Canvas/Image/Text").GetComponent<Text>();
        for (int i = 0; i < numbers.Length; i++)
        {
            transmitTrans[i] = GameObject.Find("TransmitPos/Transmit_" + numbers[i]).GetComponent<Transform>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        intoText.text = goInto.ToString();

        // P sets the remaining uses to 100.
        if (Input.GetKeyDown(KeyCode.P)) { goInto = 100; }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        //能传送
        if (other.tag == "Player" && goInto > 0)
        {
            //传送检测
            int index = CountIntoNumber();
            //不能传送
            if(index == -5)
            {
                Debug.Log("无法传送,重新定位");
            }
            else
            {
                //正常传送
                //减次数
                goInto -= 1;
                Debug.Log("正常传送，传送次数减一,goInto:" + goInto);
                // The short freeze zeroes the player's velocity before the move.
                Player.instance.SetPlayerUnableControl(true, 0.05f);
                //设置玩家位置
                other.transform.position = transmitTrans[index].position;
            }
        }
    }

    //检测是否传送
    int CountIntoNumber()
    {
        // Each index has a one-in-four chance; for example, a roll of 0.6 gives 2. oldInto changes
        // only on a new pick, so with oldInto at 2, another roll in [0.5, 0.75) returns -5.
        int index = 0;
        bool isRepeat = false;
        float roll = Random.Range(0f, 1f);
        if (roll < 0.25f) 
        {
            index = 0;
        } 
        else if (roll < 0.5f)
        {
            index = 1;
        }
        else if (roll < 0.75f)
        {
            index = 2;
        }
        else
        {
            index = 3;
        }
        if(index == oldInto) { isRepeat = true; }
        else { oldInto = index;  }
        if(isRepeat) { return -5; }
        else { return index; }
    }
    //设置传送初始化
    public void SetTransmitInit(int number)
    {
        // Resetting oldInto to -1 means the first roll after setup is never refused.
        oldInto = -1;
        goInto = number;
    }
}
