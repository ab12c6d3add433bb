/*
 * Grows a fruit until it can be eaten. Edibility time rises over 60 seconds and fills the
 * TimeCanvas/Time image. At 60 seconds the fruit becomes edible, plays the loaded clip once and
 * sets animator State to 1. DoEat puts it back to growing from zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fruit : MonoBehaviour {
	
	public static Fruit instance;

	private Animator anim;
	private int state = 0;
	private int stateOld = -1;
	
	private float edibilityTimer = 60f;
	private float edibilityTime = 0;
	public bool getEdibility { get { return isEdibility; } }
	private bool isEdibility = false;
	
	private Image timeImage;

	private AudioSource audioSource;
	private AudioClip edibilityClip; // 可食用

	void Awake() {
		instance = this;
	}

	void Start() {
		anim = GetComponent<Animator>();
		timeImage = transform.Find("TimeCanvas/Time").GetComponent<Image>();

		audioSource = GetComponent<AudioSource>();
		edibilityClip = Resources.Load<AudioClip>("Sound/flower");
	}
	
	void Update() {
		if (!isEdibility) {
			edibilityTime += Time.deltaTime;
			if (edibilityTime >= edibilityTimer) {
				edibilityTime = edibilityTimer;
				isEdibility = true;
				state = 1;
				//播放一次可食用
				audioSource.clip = edibilityClip;
				audioSource.loop = false;
				audioSource.Play();
			}
		}
		// Example: 30 seconds of growth gives a fill of 30 / 60 = 0.5.
		timeImage.fillAmount = edibilityTime / edibilityTimer;

		// The animator is written only when state changes; stateOld starts at -1, so the first
		// frame sends 0.
		if (state != stateOld) {
			anim.SetInteger("State", state);
			stateOld = state;
		}
	}

	public void DoEat() {
		state = 0;
		edibilityTime = 0;
		isEdibility = false;
	}

	/// <summary>
	/// Setting the time to the full 60 seconds makes the next Update cross the threshold at once if
	/// the fruit is not yet edible, so it becomes edible and plays the clip.
	/// </summary>
	public void GenerateInit() {
		edibilityTime = edibilityTimer;
	}
}
