/*
 * Moves a hazard between three appear points while the player is inside a wide horizontal sensing
 * line, and sends the player back to a start point when caught. Each frame Update linecasts 40
 * units across workTrans. While the player is on that line, every changTimer seconds the object
 * jumps to a random AppearPos different from the last one, and a short line through its own
 * LookPos checks for the player. The first two catches teleport the player and play the sound; a
 * later catch calls Demon.instance.TipAction(4) once. Leaving the wide line resets both the catch
 * count and the one-shot flag.
 */
using UnityEngine;

public class Weasel : MonoBehaviour
{

    Transform playerTrans;
    Transform lookTrans;
    Transform workTrans;
    Transform startTrans;
    Transform transmitTrans;
    Transform[] AppearTrans = new Transform[3];
    /// <summary>
    /// Catches left that still teleport the player; reset to 2 whenever the player is off the wide
    /// line.
    /// </summary>
    int number = 2;
    float changTime;
    float changTimer = 1.3f;
    /// <summary>
    /// Starts at 0, so the first jump never lands on AppearPos0.
    /// </summary>
    int oldIndex;
    bool isOne;
    AudioSource audioSource;
    // Use this for initialization
    void Start()
    {
        playerTrans = GameObject.FindWithTag("Player").GetComponent<Transform>();
        lookTrans = transform.Find("LookPos").GetComponent<Transform>();
        workTrans = GameObject.Find("WeaselBase/LookTrans").GetComponent<Transform>();
        startTrans = GameObject.Find("TransmitPos/Transmit_13").GetComponent<Transform>();
        transmitTrans = GameObject.Find("TransmitPos/Transmit_0").GetComponent<Transform>();
        audioSource = GetComponent<AudioSource>();
        audioSource.Stop();
        for (int i = 0; i < AppearTrans.Length; i++)
        {
            AppearTrans[i] = GameObject.Find("WeaselBase/AppearPos" + i).GetComponent<Transform>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        bool isLook = false;
        Vector3 hitVec = new Vector3(20, 0, 0);
        Debug.DrawLine(workTrans.position + hitVec,
           workTrans.position - hitVec);
        RaycastHit2D[] hits = Physics2D.LinecastAll(workTrans.position + hitVec, workTrans.position - hitVec);
        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.tag == "Player")
                {
                    isLook = true;
                    break;
                }
            }
        }

        if (isLook)
        {
            changTime += Time.deltaTime;
            if (changTime >= changTimer)
            {
                changTime = 0;
                bool isGo = true;
                int index = -1;
                while (isGo)
                {
                    index = Random.Range(0, 3);
                    if (index != oldIndex)
                    {
                        oldIndex = index;
                        isGo = false;
                    }
                }
                transform.position = AppearTrans[index].position;
            }
            Vector3 hitVec2 = new Vector3(1.8f, 0, 0);
            Debug.DrawLine(lookTrans.position + hitVec2,
               lookTrans.position - hitVec2, Color.blue);
            // Linecast returns only the first collider along the line, so the player counts only
            // when no other collider lies nearer the line's start.
            RaycastHit2D hitInfo = Physics2D.Linecast(lookTrans.position + hitVec2,
                    lookTrans.position - hitVec2);
            if (hitInfo)
            {
                if (hitInfo.collider.tag == "Player")
                {
                    // With number at 2, the first and second catches decrement it to 0 and
                    // teleport; from the third catch on, isOne lets TipAction run only once.
                    if (number <= 0)
                    {
                        if (!isOne)
                        {
                            isOne = true;
                            Demon.instance.TipAction(4);
                        }
                    }
                    else
                    {
                        number--;
                        playerTrans.position = startTrans.position;
                        audioSource.Play();
                    }
                }
                Debug.Log("hit,name:" + hitInfo.collider.name);
            }
           
        }
        else
        {
            number = 2;
            isOne = false;
        }

    }
}
