/*
 * Maps an item index and a form index to a sprite and assigns it to that item's UI Image, ignoring
 * any index out of range.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    // 每个物品的状态配置
    [System.Serializable]
    public class ItemImageGroup
    {
        public Image targetImage;    // 背景图 Image 组件
        public Sprite[] formSprites; // 该物品的 form 图片序列
    }

    public ItemImageGroup[] items;

    // 切换某一个物品的状态
    public void ChangeItemForm(int itemIndex, int formIndex)
    {
        // 索引合法性检查
        if (itemIndex < 0 || itemIndex >= items.Length) return;
        // Example: with three sprites, formIndex 3 returns and leaves the image unchanged.
        if (formIndex < 0 || formIndex >= items[itemIndex].formSprites.Length) return;

        // 直接修改该物品对应的 Image
        items[itemIndex].targetImage.sprite = items[itemIndex].formSprites[formIndex];
    }
}
