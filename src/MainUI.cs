/*
 * Main menu panel that toggles its own GameObject and passes the chosen mode to Game.BeginGame,
 * where 1 picks the second mode and any other value the first.
 */
using UnityEngine;

public class MainUI : MonoBehaviour,IUIManager
{
    public void Init()
    {
        
    }
    public void Show()
    {
        this.transform.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    void Start()
    {

    }
    void Update()
    {

    }
    public void Begin(int mode)
    {
        Game.Instance.BeginGame(mode);
    }
}
