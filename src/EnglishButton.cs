/*
 * Registers WordClick on its UIButton in Start. Each click plays the button sound, then asks the
 * EnglishManager found upward to judge this button's index.
 */
using UnityEngine;

public class EnglishButton : MonoBehaviour
{
    private EnglishManager Manager;
    private int id;

    // Use this for initialization
    void Start()
    {
        Manager = gameObject.GetFirstComponentUpward<EnglishManager>();
        EventDelegate.Add(GetComponent<UIButton>().onClick, WordClick);
    }

    public void Init(int id)
    {
        this.id = id;
    }

    public void WordClick()
    {
        AudioManager.Instance.PlayNewButton();
        Manager.WordJudge(id);
    }
}
