/*
 * Treats each states entry as one visual state made of up to two objects. SetState hides every
 * object of every entry, then shows the chosen entry's pair. SelectState skips the work when that
 * state is already current.
 */
using UnityEngine;

public class ItemStateController : MonoBehaviour
{
    [System.Serializable]
    public class StatePair
    {
        public GameObject bStateObject;  // B 状态对应的物体
        public GameObject aStateObject;  // A 状态对应的物体
    }

    public StatePair[] states;  // 0=B, 1=A, 2=C...

    // 在 Inspector 面板配置初始状态
    [Header("初始状态（游戏开始时）")]
    public int defaultState = 0; // 0 = B状态，1 = A状态，2 = C状态
    
    /// <summary>
    /// -1 means no state has been applied yet, so the first SelectState with a valid index is never
    /// skipped.
    /// </summary>
    private int currentState = -1;

    // 游戏开始/加载时自动执行
    void Start()
    {
        // 直接设置物体到指定的初始状态
        SetState(defaultState);
    }

    public void SetState(int stateIndex)
    {
        // An out-of-range index, including a defaultState beyond the array, leaves all objects as
        // they are and currentState unchanged.
        if (stateIndex < 0 || stateIndex >= states.Length)
            return;

        // 1. 隐藏所有状态物体
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i].bStateObject != null)
                states[i].bStateObject.SetActive(false);
            if (states[i].aStateObject != null)
                states[i].aStateObject.SetActive(false);
        }

        // 2. 显示当前状态物体
        if (states[stateIndex].bStateObject != null)
            states[stateIndex].bStateObject.SetActive(true);
        if (states[stateIndex].aStateObject != null)
            states[stateIndex].aStateObject.SetActive(true);

        currentState = stateIndex;
    }

    public void SelectState(int stateIndex)
    {
        // 如果点击的是当前已经显示的状态，直接不做任何处理
        if (currentState == stateIndex)
        {
            return; 
        }

        // 否则，切换到新状态
        SetState(stateIndex);
    }
}
