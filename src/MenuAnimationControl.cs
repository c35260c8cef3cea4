using UnityEngine;

/// <summary>
/// Singleton that shows the menu panel (the "Your Score" and "Top Score" texts and the play-again
/// button) when a run ends and hides it when the player plays again.
/// </summary>
public class MenuAnimationControl : MonoBehaviour
{
    public static MenuAnimationControl MyInstance;

    public GameObject menuPanel;

    void Awake()
    {
        if (MyInstance == null)
        {
            MyInstance = this;
        }
    }

    public void FuncMenuActiveAnimation()
    {
        menuPanel.SetActive(true);
    }

    public void FuncMenuDeactiveAnimation()
    {
        menuPanel.SetActive(false);
    }
}
