/*
 * Advances the SpriteRenderer's sprite through imageArray on each click, either wrapping to the
 * first image or holding on the last. LevelConditionTrigger reads the public currentImageIndex to
 * check progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickChangeImage : MonoBehaviour
{
    [Header("图片切换")]
    public bool isImageChange = true;   // 总开关：false时禁用换图功能
    public bool isLoopImage = true;     // 循环开关：false时点击到最后一张后不再循环
    public Sprite[] imageArray;         // 多张图片数组
    /// <summary>
    /// Start does not apply this index, so the displayed sprite only follows it after the first
    /// click.
    /// </summary>
    public int currentImageIndex = 0;   // 当前显示的图片索引

    void Start()
    {
    }

    void Update()
    {
    }

    void OnMouseDown()
    {
        ChangeImage();
    }

    private void ChangeImage()
    {
        // 总开关控制：未开启图片切换则直接返回
        if (!isImageChange) 
        {
            return;
        }

        // 数组为空则直接返回
        if (imageArray == null || imageArray.Length == 0) 
        {
            return;
        }

        // 索引自增
        currentImageIndex++;

        // 处理索引越界
        if (currentImageIndex >= imageArray.Length)
        {
            // Example with three images: index 2 becomes 3, then 0 when looping or 2 when not. A
            // non-looping click at the end reassigns the same sprite.
            if (isLoopImage)
            {
                // 开启循环：重置为第一张图片
                currentImageIndex = 0;
            }
            else
            {
                // 关闭循环：停留在最后一张图片
                currentImageIndex = imageArray.Length - 1;
            }
        }

        // 执行图片切换
        GetComponent<SpriteRenderer>().sprite = imageArray[currentImageIndex];
    }
}
