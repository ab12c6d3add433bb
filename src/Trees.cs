/*
 * Apple tree. While no Apple sits under AppleSpawnPos, a 13-second timer fills a progress bar and
 * then spawns one there as a child, with a sound. A present apple pauses the timer, so the next
 * countdown starts only after the apple is gone; SpawnApple and GenerateInit restart it from zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class Trees : MonoBehaviour
{
    public static Trees instance;

    //生成管理
    private Transform AppleSpawnTrans;
    private Transform ApplePickupTrans;
    private float spawnTimer = 13;
    private float spawnTime;
    //---
    //果实成熟读条-----
    private Image timeImage;
    //---
    //预制管理
    private GameObject appleObj;
    //---
    //声音管理
    private AudioSource audioSource;
    private AudioClip appleSpawnClip;
    //---
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        appleObj = Resources.Load<GameObject>("Prefabs/Apple");
        timeImage = transform.Find("TimeCanvas/Time").GetComponent<Image>();
        AppleSpawnTrans = transform.Find("AppleSpawnPos").GetComponent<Transform>();
        ApplePickupTrans = transform.Find("ApplePickupPos").GetComponent<Transform>();
        audioSource = GetComponent<AudioSource>();
        appleSpawnClip = Resources.Load<AudioClip>("Sound/trees");
    }

    // Update is called once per frame
    void Update()
    {
        //果实生成计时管理---
        bool isAppealSpawnTrans = true;
        // GetComponentInChildren also searches AppleSpawnPos itself and skips inactive objects.
        Apple apple = AppleSpawnTrans.GetComponentInChildren<Apple>();
        if (apple != null) { isAppealSpawnTrans = false; }
        if (isAppealSpawnTrans)
        {
            spawnTime += Time.deltaTime;
            if (spawnTime >= spawnTimer)
            {
                // Reset before spawning, so the bar stays empty while the apple remains.
                spawnTime = 0;

                GameObject appleObjCp = Instantiate(appleObj, AppleSpawnTrans.position, AppleSpawnTrans.rotation);
                appleObjCp.transform.SetParent(AppleSpawnTrans);
                //果实生成音效
                audioSource.clip = appleSpawnClip;
                audioSource.loop = false;
                audioSource.Play();
            }
        }
        //---
        //果实成熟读条计时管理---
        timeImage.fillAmount = spawnTime / spawnTimer;
    }

    //玩家选择果子后生成苹果
    public void SpawnApple()
    {
        spawnTime = 0;
    }

    //重新生成苹果
    public void GenerateInit()
    {
        spawnTime = 0;
    }
}
