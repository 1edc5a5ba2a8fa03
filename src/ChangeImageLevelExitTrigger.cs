/*
 * A click schedules a scene change after delayTime seconds. It loads nextSceneName when that is
 * set, otherwise the next scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeImageLevelExitTrigger : MonoBehaviour
{
    [Header("跳转设置")]
    public string nextSceneName;

    public float delayTime = 0.5f;

    // 引擎提供的点击事件
    void OnMouseDown()
    {
        // 调用延迟的过关方法
        Invoke("GoToNextLevel", delayTime);
    }

    // 实际的场景跳转逻辑
    private void GoToNextLevel()
    {
        if (!string.IsNullOrEmpty(nextSceneName))
        {
            // 根据场景名称直接加载
            SceneManager.LoadScene(nextSceneName);
        }
        else
        {
            // 如果没写场景名，就自动找 Build Settings 里的下一个场景
            int nextIndex = SceneManager.GetActiveScene().buildIndex + 1;
            // When the active scene is the last in the build, nothing loads and nothing is logged.
            // Each click schedules one more call.
            if (nextIndex < SceneManager.sceneCountInBuildSettings)
            {
                SceneManager.LoadScene(nextIndex);
            }
        }
    }
}
