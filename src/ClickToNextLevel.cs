/*
 * A click schedules LoadLevel after delayTime seconds. LoadLevel loads nextSceneName or, when that
 * is empty, the next scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickToNextLevel : MonoBehaviour
{
    [Header("跳转设置")]
    [Tooltip("如果不填，则默认加载打包设置里的下一个场景")]
    public string nextSceneName; 
    
    [Tooltip("点击后延迟多久跳转（秒）")]
    public float delayTime = 0.2f;

    void OnMouseDown()
    {
        // Invoke finds the method by its name string, so renaming LoadLevel stops the jump without
        // a compile error.
        Invoke("LoadLevel", delayTime);
    }

    private void LoadLevel()
    {
        if (!string.IsNullOrEmpty(nextSceneName))
        {
            SceneManager.LoadScene(nextSceneName);
        }
        else
        {
            int nextIndex = SceneManager.GetActiveScene().buildIndex + 1;
            
            // 检查下一关是否存在
            if (nextIndex < SceneManager.sceneCountInBuildSettings)
            {
                SceneManager.LoadScene(nextIndex);
            }
            else
            {
                // Reached when the active scene is last in the build order; the warning is logged
                // and the scene stays.
                Debug.LogWarning("已经是最后一关了，或者 Build Settings 里没加新场景！");
            }
        }
    }
}
