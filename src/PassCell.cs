/*
 * Button cell for one pass in the selection list. Setting PassId writes its label, and setting
 * IsOpen enables or disables the button and greys the text. A touch starts that pass through
 * Game.PlayPass.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassCell : MonoBehaviour
{
    [SerializeField]
    private Button btn;
    [SerializeField]
    private Text text;

    public Game gameControl;
    bool isOpen;
    int passId;
    public bool IsOpen
    {
        get { return isOpen; }
        set
        {
            isOpen = value;
            btn.interactable = isOpen;
            if (isOpen == true)
            {
                text.color = Color.black;
            }
            else
            {
                text.color = Color.gray;
            }
        }
    }

    public int PassId
    {
        get { return passId; }
        set
        {
            passId = value;
            text.text = passId.ToString();
        }
    }

    public void cellTouchEvent()
    {
        Game.Instance.PlayPass(passId);
    }
}
