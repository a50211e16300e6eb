/*
 * Fills the player level screen with the level label, an experience bar and four property bars.
 * Each property bar has name and value labels, found as children named LabelName and LabelNum.
 */
using UnityEngine;

public class DialogLevel : UIDialog
{
    public UILabel labelLevel;

    public UISprite[] spriteArry;
    //exp 长度
    int expLen = 270;
    int propLen = 200;
    /// <summary>
    /// w is scratch width reused for every bar; Set overwrites its start value before any use.
    /// </summary>
    int w = 300;
    int h = 10;
    //第一个是level
    //STR
    //STA
    //CH
    //SH
    public void Set()
    {
        int level = AppManager.Instance.GetExpLevel();//LEVEL
        if (level == 20)//20级
        {
            labelLevel.text = "Lv." + level+"(Max Level)";
            spriteArry[0].gameObject.SetActiveRecursively(false);//如果20级，progress bar消失
        }
        else
        {
            float expRatio = AppManager.Instance.GetExpRatio();
            labelLevel.text = "Lv." + level;
            // The width is the ratio times 270 px, with a 10 px floor: ratio 0.5 gives 135, and
            // ratio 0.02 gives 5, which is raised to 10.
            w = (int)(expLen * expRatio);//老progress bar
            if(w < 10)//最小值10像素
            {
                w = 10;
            }
            spriteArry[0].SetDimensions(w, h);//精灵的大小
        }
        //四种属性
        int pro = 0;
        pro = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Attack);
        // Property bars use 2 px per point but are clamped between 10 and expLen, 270. Pro 50
        // gives 100, pro 150 gives 300, which is cut to 270, and pro 3 gives 6, which is raised to
        // 10.
        w = (int)(pro / 100f * propLen);//200/100=2=>值为2
        w = Mathf.Clamp(w, 10, expLen);
        spriteArry[1].SetDimensions(w, h);//每一个精灵的大小确定，STR
        // spriteArry[1] to [4] are Strength, Stamina, Charm and Shoot in that order. Each needs
        // both named children, or Find returns null and GetComponent on it throws.
        spriteArry[1].transform.Find("LabelName").GetComponent<UILabel>().text = "Strength";
        spriteArry[1].transform.Find("LabelNum").GetComponent<UILabel>().text = pro.ToString();

        pro = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Energy);
        w = (int)(pro / 100f * propLen);
        w = Mathf.Clamp(w, 10, expLen);
        spriteArry[2].SetDimensions(w, h);
        spriteArry[2].transform.Find("LabelName").GetComponent<UILabel>().text = "Stamina";
        spriteArry[2].transform.Find("LabelNum").GetComponent<UILabel>().text = pro.ToString();

        pro = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Charm);
        w = (int)(pro / 100f * propLen);
        w = Mathf.Clamp(w, 10, expLen);
        spriteArry[3].SetDimensions(w, h);
        spriteArry[3].transform.Find("LabelName").GetComponent<UILabel>().text = "Charm";
        spriteArry[3].transform.Find("LabelNum").GetComponent<UILabel>().text = pro.ToString();

        pro = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Shot);
        w = (int)(pro / 100f * propLen);
        w = Mathf.Clamp(w, 10, expLen);
        spriteArry[4].SetDimensions(w, h);
        //配置label的name
        spriteArry[4].transform.Find("LabelName").GetComponent<UILabel>().text = "Shoot";
        spriteArry[4].transform.Find("LabelNum").GetComponent<UILabel>().text = pro.ToString();
    }
}
