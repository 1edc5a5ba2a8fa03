/*
 * Keeps the end panel hidden from Start. On trigger it shows the panel, then quits the application
 * after quitDelay seconds. hasTriggered makes repeated calls do nothing.
 */
using UnityEngine;

public class GameEndTrigger : MonoBehaviour
{
    [Header("退出前延迟（秒）")]
    public float quitDelay = 2f;

    [Header("点击后弹出的UI")]
    public GameObject endUIPanel;

    private bool hasTriggered = false;

    void Start()
    {
        // 游戏开始时，确保面板是隐藏的
        if (endUIPanel != null) endUIPanel.SetActive(false);
    }

    public void TriggerGameEnd()
    {
        if (hasTriggered) return;
        hasTriggered = true;

        // 1. 显示结束提示 UI
        if (endUIPanel != null)
        {
            endUIPanel.SetActive(true);
        }

        // 2. 延迟指定时间后退出游戏
        Invoke("QuitGame", quitDelay);
    }

    private void QuitGame()
    {
        // Application.Quit has no effect in the editor's play mode.
        Application.Quit();
    }
}
