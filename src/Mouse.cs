using UnityEngine;

public class Mouse : MonoBehaviour {
	private Animator anim;
	private int state = 0;
	private int stateOld = -1;
	
	private GameObject attackObj;
	private Transform[] attackTrans = new Transform[10];

	private Transform lookTrans;
	private SpriteRenderer spriteRenderer;
	
	private float sleepTimer = 5f;
	private float sleepTime = 0;
	
	private bool isWarn = false;
	private bool isLook = false;

	private float changTimer = 0.08f;
	private float changTime = 0;
	
	private float attackTimer = 1f;
	private float attackTime = 0;
	
	private AudioSource audioSource;
	
	void Start() {
		anim = GetComponent<Animator>();
		lookTrans = transform.Find("LookPos").GetComponent<Transform>();
		spriteRenderer = transform.Find("MouseMessage").GetComponent<SpriteRenderer>();
		audioSource = GetComponent<AudioSource>();
		audioSource.Stop();
		
		attackObj = Resources.Load<GameObject>("Prefabs/MouseAttack");

		for (int i = 0; i < attackTrans.Length; i++) {
			attackTrans[i] = transform.Find("AttackPos" + i).GetComponent<Transform>();
		}
	}
	
	void Update() {
		if (!isLook) {
			audioSource.Stop();
			sleepTime += Time.deltaTime;
			if (sleepTime > sleepTimer) {
				sleepTime = 0;
				changTime = 0;
				state = 1;
				isLook = true;
				spriteRenderer.enabled = true;
				// The next sleep length is drawn here, so the first cycle lasts 5 seconds and
				// later ones 3.5 to 6.
				sleepTimer = Random.Range(3.5f, 6f);
			}
			// This runs right after the reset on the wake frame, when sleepTime is 0, so blinking
			// stops with the sprite left enabled.
			if (sleepTime >= sleepTimer - 1) {
				changTime += Time.deltaTime;
				if (changTime > changTimer) {
					changTime = 0;
					spriteRenderer.enabled = !spriteRenderer.enabled;
				}
			}
		}

		if (isWarn) {
			attackTime += Time.deltaTime;
			if (attackTime > attackTimer) {
				attackTime = 0;
				// Integer Random.Range excludes the upper bound, so i covers 0 to 9, one per
				// attack point.
				int i = Random.Range(0, attackTrans.Length);
				Debug.Log("b" + i); 
				GameObject.Instantiate(attackObj, attackTrans[i].position, attackTrans[i].rotation);
			}
		}

		// While state is 0 this runs every frame, clearing warning mode and calling
		// Rat.SetPos(true) repeatedly.
		if (state == 0) {
			isWarn = false;
			Rat.instance.SetPos(true);
		}
		if (state != stateOld) {
			anim.SetInteger("State", state);
			stateOld = state;
		}
	}

	// event
	public void OnAnimationEvent(int number) {
		switch (number) {
			case 0:
				// A warning mouse ignores event 0 and keeps State 1, so it keeps attacking until
				// an event 1 no longer finds the player and a later event 0 runs.
				if (!isWarn) {
					state = 0;
					isLook = false;
				}
				break;
			case 1:
				bool isFind = false;

				Vector3 distance = new Vector3(13, 0, 0);
				RaycastHit2D[] hits = Physics2D.LinecastAll(lookTrans.position + distance, lookTrans.position - distance);
				if (hits.Length > 0) {
					for (int i = 0; i < hits.Length; i++) {
						if (hits[i].collider.tag == "Player") {
							Debug.Log("老鼠发现玩家");
							isFind = true;
							audioSource.Play();
							break;
						}
					}
				}

				if (isFind) {
					isWarn = true;
					Rat.instance.SetPos(false);
				}
				else {//准备睡觉
					audioSource.Stop();
					isWarn = false;
					Rat.instance.SetPos(true);
				}
				break;
		}
	}
}
