/*
 * Tracks at most one selected ItemStateController in the scene. Selecting an item scales all of
 * its state objects up by a fixed factor and shows the state button panel. Selecting it again or
 * clearing scales them back and hides the panel. Buttons route through SelectStateForCurrentItem
 * to the selected item's SelectState. Instance is set in Awake, so callers rely on that having run
 * first.
 */
using UnityEngine;

public class SelectionManager : MonoBehaviour
{
    public static SelectionManager Instance;

    [Header("状态切换按钮面板")]
    public GameObject stateButtonPanel;   // 含 B/A 切换按钮的 Panel

    private ItemStateController currentItem;  // 当前选中的物品
    /// <summary>
    /// Objects are multiplied and later divided by the same factor, so an object returns to its
    /// size only if each enlarge is paired with one shrink: 1 * 1.05 / 1.05 = 1.
    /// </summary>
    private const float SELECT_SCALE = 1.05f;

    void Awake()
    {
        Instance = this;
        // stateButtonPanel must be assigned, because it is dereferenced here during Awake.
        stateButtonPanel.SetActive(false);  // 初始隐藏 B/A 按钮
    }

    // 点击某个物品时调用
    public void SelectItem(ItemStateController item)
    {
        // 点击已选中的物体 → 取消选中
        if (item == currentItem)
        {
            // Also reached with null when nothing is selected; ClearSelection then does nothing.
            ClearSelection();
            return;
        }

        // 恢复之前选中的物品大小
        if (currentItem != null)
        {
            foreach (var state in currentItem.states)
            {
                if (state.bStateObject != null)
                    state.bStateObject.transform.localScale /= SELECT_SCALE;
                if (state.aStateObject != null)
                    state.aStateObject.transform.localScale /= SELECT_SCALE;
            }
        }

        // 记录并放大当前物品
        currentItem = item;
        // A null item (deselecting while another is selected) hides the panel.
        stateButtonPanel.SetActive(currentItem != null);

        // 放大当前物品
        if (currentItem != null)
        {
            foreach (var state in currentItem.states)
            {
                if (state.bStateObject != null)
                    state.bStateObject.transform.localScale *= SELECT_SCALE;
                if (state.aStateObject != null)
                    state.aStateObject.transform.localScale *= SELECT_SCALE;
            }
        }
    }

    // 按钮调用此方法：切换当前选中物品的状态
    public void SelectStateForCurrentItem(int stateIndex)
    {
        if (currentItem == null) return;
        currentItem.SelectState(stateIndex);
    }

    // 取消选择
    public void ClearSelection()
    {
        if (currentItem != null)
        {
            foreach (var state in currentItem.states)
            {
                if (state.bStateObject != null)
                    state.bStateObject.transform.localScale /= SELECT_SCALE;
                if (state.aStateObject != null)
                    state.aStateObject.transform.localScale /= SELECT_SCALE;
            }
            currentItem = null;
            stateButtonPanel.SetActive(false);
        }
    }
}
