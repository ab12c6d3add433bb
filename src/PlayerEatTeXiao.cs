using UnityEngine;

public class PlayerEatTeXiao : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The effect lives 0.65 s, and a tip screen removes it at once.
        Destroy(gameObject, 0.65f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Demon.instance.getIsTip)
        {
            Destroy(gameObject);
        }
    }
}
