/*
 * A click forwards to the assigned GameEndTrigger, which shows its panel and quits.
 */
using UnityEngine;

public class ClickToEndGame : MonoBehaviour
{
    public GameEndTrigger gameEndTrigger;

    // 引擎提供的点击事件
    void OnMouseDown()
    {
        if (gameEndTrigger != null)
        {
            gameEndTrigger.TriggerGameEnd();
        }
    }
}
