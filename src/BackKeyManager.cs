using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back key (Escape on Android) and the top bar's back button. Open popups stack up here; back
/// goes to the top one's CloseAction, and with none open to ShellManager.BackPressed. A popup
/// without a CloseAction takes no back.
/// </summary>
public class BackKeyManager
{
    public class PopupStruct
    {
        public string _type;
        public GameObject _obj;

        public PopupStruct(string type, GameObject obj)
        {
            _type = type;
            _obj = obj;
        }
    }

    public static BackKeyManager Instance = new BackKeyManager();

    List<PopupStruct> stack = new List<PopupStruct>();

    public void CheckBackKey()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackClickInGame();
        }
    }

    public void BackClickInGame()
    {
        if (stack.Count > 0)
        {
            stack[stack.Count - 1]._obj.SendMessage("CloseAction", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            ShellManager.Instance.BackPressed();
        }
    }

    public void PushToStack(string type, GameObject obj)
    {
        stack.Add(new PopupStruct(type, obj));
    }

    /// <summary>
    /// Takes the top popup off the stack; null when none is open.
    /// </summary>
    public PopupStruct PopFromStack()
    {
        if (stack.Count == 0)
        {
            return null;
        }
        PopupStruct top = stack[stack.Count - 1];
        stack.RemoveAt(stack.Count - 1);
        return top;
    }

    public void RemoveFromStack(GameObject obj)
    {
        stack.RemoveAll(p => p._obj == obj);
    }
}
