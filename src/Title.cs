/*
 * Runs a title screen that steps through seven explanation images on left mouse clicks, then shows
 * a loading bar and loads scene 1. Start hides every image except the first, and also hides the
 * loading panel. Update polls the mouse only while runId is 0. Each click advances imageIndex by
 * one and swaps which image is enabled. A click after imageIndex has reached imageMaxIndex sets
 * runId to 1, which stops further polling, and starts the LoadScene coroutine that fills the bar
 * before switching scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    int runId;
    int imageIndex;
    /// <summary>
    /// Last valid index into explainImages, so it must equal the array length minus one: clicks
    /// show images up to this index, and SceneLoadMain hides explainImages[imageMaxIndex].
    /// </summary>
    int imageMaxIndex = 6;
    RectTransform SceneLoadRectTransform;
    Image RateImage;
    Image[] explainImages = new Image[7];
    AsyncOperation async;
    RectTransform wordRectTransform;
    /// <summary>
    /// Fill target for the bar; fillTime counts up to it at twice real time, so the bar fills in
    /// about half a second.
    /// </summary>
    float fillTimer = 1;
    float fillTime;
    // Use this for initialization
    void Start()
    {
        SceneLoadRectTransform = transform.Find("SceneLoad").GetComponent<RectTransform>();
        SceneLoadRectTransform.gameObject.SetActive(false);
        RateImage = transform.Find("SceneLoad/RateBG/Rate").GetComponent<Image>();
        RateImage.fillAmount = 0;
        for (int i = 0; i < explainImages.Length; i++)
        {
            explainImages[i] = transform.Find("ExplainImageBase/ExplainImage" + i).GetComponent<Image>();
            explainImages[i].enabled = false;
        }
        explainImages[0].enabled = true;
        wordRectTransform = transform.Find("Word").GetComponent<RectTransform>();
        wordRectTransform.gameObject.SetActive(true);
        runId = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (runId > 0)
        {

        }
        else
        {
            OnMouseDown();
        }

        Debug.Log("imageIndex:" + imageIndex);
    }

    void OnTouch()
    {
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)  //触屏  
        {
            Debug.Log("检测到触屏");
            if (imageIndex >= imageMaxIndex)
            {
                runId = 1;
                imageIndex = 0;
                SceneLoadMain();
                Debug.Log("切换到main场景");
            }
            else
            {
                wordRectTransform.gameObject.SetActive(false);
                imageIndex++;
                int oldIndex = imageIndex - 1;
                explainImages[oldIndex].enabled = false;
                explainImages[imageIndex].enabled = true;
            }
        }
    }

    void OnMouseDown()
    {
        if (Input.GetMouseButtonDown(0))  //鼠标左键按下  
        {
            Debug.Log("鼠标点击屏幕");
            if (imageIndex >= imageMaxIndex)
            {
                runId = 1;
                imageIndex = 0;
                SceneLoadMain();
                Debug.Log("切换到main场景");
            }
            else
            {
                wordRectTransform.gameObject.SetActive(false);
                // Example: at imageIndex 3 a click hides image 3 and shows image 4; the sixth
                // click shows image 6, and the seventh starts loading instead.
                imageIndex++;
                int oldIndex = imageIndex - 1;
                explainImages[oldIndex].enabled = false;
                explainImages[imageIndex].enabled = true;
            }

        }
    }

    void SceneLoadMain()
    {
        explainImages[imageMaxIndex].enabled = false;
        SceneLoadRectTransform.gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        while (fillTime < fillTimer)
        {
            fillTime += Time.deltaTime * 2;
            RateImage.fillAmount = fillTime;
            yield return null;
        }
        fillTime = 0;
        SceneManager.LoadScene(1);
    }
}
