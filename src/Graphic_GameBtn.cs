/*
 * Holds one game button: OnUpdateButton stores a game type and enables the button, and OnClickBtn
 * passes that stored type to the callback set through OnClickAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Graphic_GameBtn : MonoBehaviour
{
    [SerializeField] private Button _startBtn;

    private int _gameType;
    private Action<int> _onclickAction;
    public Action<int> OnClickAction { set { _onclickAction = value; } }

    public void OnUpdateButton(int gameType)
    {

        _gameType = gameType;
        _startBtn.interactable = true;
    }

    public void OnClickBtn()
    {
        _onclickAction?.Invoke(_gameType);
    }
}
