using UnityEngine;

/// <summary>
/// Shows the course of the game: Demon sets the wave index, which drives the animator "State"
/// integer. Reached through the static instance.
/// </summary>
public class GameCourse : MonoBehaviour
{
    public static GameCourse instance;

    private Animator anim;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    //设置当前波数
    public void SetState(int passCount)
    {
        anim.SetInteger("State", passCount);
    }
}
