/*
 * Shows one background icon in the selection panel. InitInfo must run before UpdateCellState,
 * because it looks up the child images "wenhao", "text" and "sel". A locked icon shows the sprite
 * for id -1 with its overlay and text. An unlocked icon shows its own sprite and the "sel"
 * highlight only when selected. Taps go to BgHandleUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgSelcell : MonoBehaviour
{
    private Image iconImg = null;
    //解锁物品
    private Image wenhao = null;
    private Text destext = null;
    private Image selImg = null;




    public bool isSel;
    public bool isUnLock;
    public int iconId;



    public void InitInfo()
    {
        iconImg = transform.GetComponent<Image>();
        wenhao = transform.Find("wenhao").GetComponent<Image>();
        destext = transform.Find("text").GetComponent<Text>();
        selImg = transform.Find("sel").GetComponent<Image>();
    }

    public void SetIsunLock(bool b)
    {
        // Sets only the flag. The display changes on the next UpdateCellState.
        isUnLock = b;
    }

    public void UpdateCellState()
    {
        if (!isUnLock)
        {
            Sprite spr = GlobaleData.GetBgIcon(-1);
            iconImg.sprite = spr;

            wenhao.gameObject.SetActive(true);
            destext.gameObject.SetActive(true);

            //保留问号和 描述文本
            selImg.gameObject.SetActive(false);
        }
        else
        {
            Sprite spr = GlobaleData.GetBgIcon(iconId);
            iconImg.sprite = spr;
            wenhao.gameObject.SetActive(false);
            destext.gameObject.SetActive(false);

            // The highlight is cleared first, so only the selected unlocked icon ends up showing
            // it.
            selImg.gameObject.SetActive(false);
            if (isSel)
            {
                selImg.gameObject.SetActive(true);
            }
        }
    }

    public void CellTouchEvent()
    {
        Game.Instance.BgHandleUI.SelBgCellEvent(this);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
