/*
 * Keeps objects A and B in opposite active states, starting from startWithA. Each Switch call
 * flips them and clears any item selection through SelectionManager.
 */
using UnityEngine;

public class SwitchAB : MonoBehaviour
{
    [Header("物体引用")]
    public GameObject A;
    public GameObject B;

    [Header("设置初始状态")]
    [Tooltip("勾选则初始显示A，不勾选则初始显示B")]
    public bool startWithA = true; // 只改这里就能切换A/B初始显示

    private bool isAShowing;

    void Start()
    {
        // 自动读取你设置的初始状态
        isAShowing = startWithA;
        UpdateDisplay(); // 刷新显示
    }

    public void Switch()
    {
        // 切换时直接翻转bool值，比if/else更简洁
        isAShowing = !isAShowing;
        UpdateDisplay();
        // Passing null takes SelectItem's deselect path, which shrinks the selected item back and
        // hides the panel.
        SelectionManager.Instance.SelectItem(null);  // 取消物品选中
    }

    // 抽成函数，减少代码冗余
    private void UpdateDisplay()
    {
        if (A != null) A.SetActive(isAShowing);
        if (B != null) B.SetActive(!isAShowing);
    }
}
