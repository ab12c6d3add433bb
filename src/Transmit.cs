using UnityEngine;

/// <summary>
/// 单个传送门
/// <para>注意 第一位传送门index=1</para>
/// </summary>
public class Transmit : MonoBehaviour
{
    public Transform transmitTrans;

    /// <summary>
    /// Read only in Start, so changing it at runtime does not retarget the portal.
    /// </summary>
    public int index = 1;

    // Start is called before the first frame update
    void Start()
    {
        //TransmitPos/Transmit_1
        transmitTrans = GameObject.Find("TransmitPos/Transmit_" + index.ToString()).GetComponent<Transform>();
    }

    /// <summary>
    /// Runs on every physics step while the colliders overlap, not once on entry.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            Player.instance.SetPlayerUnableControl(true, 0.05f);
            other.transform.position = transmitTrans.position;

        }
    }

}
