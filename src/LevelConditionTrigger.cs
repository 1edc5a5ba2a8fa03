/*
 * On click, compares the linked ClickChangeImage's currentImageIndex with requiredImageIndex. On a
 * match it loads nextSceneName or the next scene by build index; otherwise it logs the current
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelConditionTrigger : MonoBehaviour
{

    [Header("绑定设置")]
    public ClickChangeImage imageController; 

    [Header("过关条件")]
    public int requiredImageIndex = 2;

    public string nextSceneName;

    void OnMouseDown()
    {
        // 确保已经绑定了挂有 ClickChangeImage 脚本的物体
        if (imageController == null)
        {
            Debug.LogError("请在 Inspector 面板中将挂有 ClickChangeImage 的物体拖进来！");
            return;
        }

        // 检查当前图片索引是否匹配过关条件
        if (imageController.currentImageIndex == requiredImageIndex)
        {
            LoadNextLevel();
        }
        else
        {
            Debug.Log("图片还没切到指定张数，目前是第 " + 
                      imageController.currentImageIndex + " 张");
        }
    }

    private void LoadNextLevel()
    {
        if (!string.IsNullOrEmpty(nextSceneName))
        {
            // 指定了场景名，直接跳转
            SceneManager.LoadScene(nextSceneName);
        }
        else
        {
            // On the last scene in the build, the click does nothing.
            int nextIndex = SceneManager.GetActiveScene().buildIndex + 1;

            if (nextIndex < SceneManager.sceneCountInBuildSettings)
                SceneManager.LoadScene(nextIndex);
        }
    }
}
