/*
 * Shows short food notices in two UI image slots, SMS1 and SMS2 under Canvas/SMS_Notifier. A
 * caller passes a sprite index to SetFoodMatureMessage through the static instance. During the
 * next Update in which Demon reports GameStatus.run, that sprite goes into a free slot, and each
 * slot hides itself once its own timer passes 2 seconds. Nothing is shown or timed while the game
 * is not running.
 */
using UnityEngine;
using UnityEngine.UI;
public class FoodManage : MonoBehaviour {
	public static FoodManage instance;
	
	private Image[] foodMatures = new Image[2];
	/// <summary>
	/// Indexes follow the load order in Start: 0 Apple, 1 Barbarian_Kid, 2 Egg, 3 Flower, 4 Fruit,
	/// 5 Rat; an index outside 0 to 5 throws when shown.
	/// </summary>
	private Sprite[] foodSprites = new Sprite[6];

	private float showTimer = 2;
	private bool isShow = false;
	private int foodIndex = 0;

	private bool isDelayed1 = false;
	private bool isDelayed2 = false;
	
	private float showTime0 = 0;
	private float showTime1 = 0;
	
	void Awake() {
		instance = this;
	}

	void Start() {
		for (int i = 0; i < foodMatures.Length; i++) {
			foodMatures[i] = GameObject.Find("Canvas/SMS_Notifier/SMS" + (i + 1)).GetComponent<Image>();
			foodMatures[i].enabled = false;
		}

		foodSprites[0] = Resources.Load<Sprite>("Sprites/FoodMature/FM_Apple");
		foodSprites[1] = Resources.Load<Sprite>("Sprites/FoodMature/FM_Barbarian_Kid");
		foodSprites[2] = Resources.Load<Sprite>("Sprites/FoodMature/FM_Egg");
		foodSprites[3] = Resources.Load<Sprite>("Sprites/FoodMature/FM_Flower");
		foodSprites[4] = Resources.Load<Sprite>("Sprites/FoodMature/FM_Fruit");
		foodSprites[5] = Resources.Load<Sprite>("Sprites/FoodMature/FM_Rat");
	}
	
	void Update() {
		if (Demon.instance.getGameStatus == GameStatus.run) {
			Logic();
		}
	}
	
	void Logic() {
		// A request fills slot 0 if it is hidden, else slot 1, else overwrites slot 0 and restarts
		// its timer; foodIndex holds one value, so only the last request before a running frame is
		// shown.
		if (isShow) {
			if (!foodMatures[0].enabled) {
				showTime0 = 0;
				foodMatures[0].enabled = true;
				foodMatures[0].sprite = foodSprites[foodIndex];
				isDelayed1 = true;
			}
			else if (!foodMatures[1].enabled) {
				showTime1 = 0;
				foodMatures[1].enabled = true;
				foodMatures[1].sprite = foodSprites[foodIndex];
				isDelayed2 = true;
			}
			else {
				showTime0 = 0;
				foodMatures[0].enabled = true;
				foodMatures[0].sprite = foodSprites[foodIndex];
				isDelayed1 = true;
			}
			isShow = false;
		}

		if (isDelayed1) {
			showTime0 += Time.deltaTime;
			// Strict greater-than keeps a notice visible until its timer has passed 2 seconds.
			if (showTime0 > showTimer) {
				showTime0 = 0;
				foodMatures[0].enabled = false;
				isDelayed1 = false;
			}
		}

		if (isDelayed2) {
			showTime1 += Time.deltaTime;
			if (showTime1 > showTimer) {
				showTime1 = 0;
				foodMatures[1].enabled = false;
				isDelayed2 = false;
			}
		}
	}

	/// <summary>
	/// Only records the request; Logic displays it on the next running frame.
	/// </summary>
	public void SetFoodMatureMessage(int index) {
		foodIndex = index;
		isShow = true;
	}
}
