/*
 * A demon attack projectile. Once SetMove is called it flies horizontally at 6 units per second,
 * removes or resets the food it touches, and destroys itself after 3 seconds.
 */
using UnityEngine;

public class DemonAttack : MonoBehaviour {
    private bool isMove;
    private Rigidbody2D body;

    private int direction = 1;
    private float speed = 6f;
    // Use this for initialization
    void Start ()
    {
        body = GetComponent<Rigidbody2D>();
        Destroy(gameObject, 3f);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(isMove)
        {
            // Velocity is reapplied every frame while moving, so other forces cannot slow it.
            body.velocity = transform.right * direction * speed;
        }
    }

    public void SetMove(bool pDirection)
    {
        // true sends it along transform.right and false the opposite way; it stays still until
        // this is called.
        if (pDirection)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }
        isMove = true;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Apple, Barbarian and Fruit items are destroyed, while Egg and Flower are kept and only
        // sent back to their growing state by DoEat.
        if (other.tag == "Food")
        {
            FoodType type = other.gameObject.GetComponent<FoodType>();
            if(type!=null)
            {
                foodType foodTypeSelect = type.foodTypeSelect;
                if (foodTypeSelect == foodType.Apple)
                {
                    Destroy(other.gameObject);
                }
                if (foodTypeSelect == foodType.Barbarian)
                {
                    Destroy(other.gameObject);
                }
                if (foodTypeSelect == foodType.Egg)
                {
                    other.gameObject.GetComponent<Egg>().DoEat();
                }
                if (foodTypeSelect == foodType.Flower)
                {
                    other.gameObject.GetComponent<Flower>().DoEat();
                }
                if (foodTypeSelect == foodType.Fruit)
                {
                    Destroy(other.gameObject);
                }
            }
        }
    }
}
