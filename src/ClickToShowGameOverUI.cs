/*
 * Clicking activates the assigned game-over UI object; nothing here hides it again.
 */
using UnityEngine;

public class ClickToShowGameOverUI : MonoBehaviour
{
    [Header("游戏结束 UI")]
    [Tooltip("游戏结束时显示的 UI 物体（如 Panel）")]
    public GameObject gameOverUI;

    void OnMouseDown()
    {
        if (gameOverUI != null)
        {
            gameOverUI.SetActive(true);
        }
    }
}
