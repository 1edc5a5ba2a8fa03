/*
 * On click, the object hides its renderers and collider, loads sceneToLoad if it is named, and
 * disables this script. With no scene name, the click only hides the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickAnywhereToStart : MonoBehaviour
{
    [Header("开始方式")]
    [Tooltip("开始游戏时加载的场景名")]
    public string sceneToLoad; // 填刚才新建的主场景名，比如 Level1

    // 引擎提供的鼠标点击事件
    void OnMouseDown()
    {
        // 隐藏当前开始界面或当前按钮物体
        HideAndDisableThisItem();

        // 如果你填了场景名，就自动跳转过去开始游戏
        if (!string.IsNullOrEmpty(sceneToLoad))
        {
            SceneManager.LoadScene(sceneToLoad);
        }

        // 禁用当前脚本，防止点击时多次报错
        this.enabled = false;
    }

    /// <summary>
    /// Renderer and SpriteRenderer are looked up separately. A SpriteRenderer is itself a Renderer,
    /// so on a sprite object both lookups can find the same component.
    /// </summary>
    private void HideAndDisableThisItem()
    {
        // 兼容 3D 模型隐藏
        Renderer meshRenderer = GetComponent<Renderer>();
        if (meshRenderer != null)
        {
            meshRenderer.enabled = false;
        }

        // 兼容 2D 精灵图（Sprite）隐藏
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.enabled = false;
        }

        // 禁用这个物体自身的碰撞盒，防止重复点击
        Collider col = GetComponent<Collider>();
        if (col != null)
        {
            col.enabled = false;
        }
    }
}
