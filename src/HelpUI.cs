/*
 * Overlay panel that shows and hides itself by toggling its own GameObject, with a close button
 * that hides it. It has no setup work.
 */
using UnityEngine;



public class HelpUI : MonoBehaviour, IUIManager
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


    public void CloseClick()
    {
        this.Hide();
    }
}
