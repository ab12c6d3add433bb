/*
 * Return pad. When the player touches it, the player is moved back to the position Demon buffered,
 * frozen briefly and healed by 10 HP, and the game status is set back to run.
 */
using UnityEngine;

public class TransmitSpecial : MonoBehaviour
{
    //传送位置
    public Transform transmitTrans;
    //---
    //管理传送输入量
    private int index;
    //---
    //加血量
    private float amount = 10;
    // Start is called before the first frame update
    void Start()
    {
        transmitTrans = GameObject.Find("TransmitPos/Transmit_0").GetComponent<Transform>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            //--
            //位置缓存
            Vector3 pos = Demon.instance.getPlayerPosBuf;
            //不能动
            Player.instance.SetPlayerUnableControl(true, 0.05f);
            //Hp增加
            PlayerManage.instance.PlayerAdditional(amount);
            //游戏状态改为Run
            Demon.instance.SetGameStatus(GameStatus.run);
            //设置玩家位置
            other.transform.position = pos;
        }
    }
}
