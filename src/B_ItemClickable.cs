/*
 * Clicking this object's collider passes its ItemStateController to the shared SelectionManager,
 * which toggles it as the selected item.
 */
using UnityEngine;

public class B_ItemClickable : MonoBehaviour
{
    private ItemStateController itemState;

    void Awake()
    {
        itemState = GetComponent<ItemStateController>();
    }

    void OnMouseDown()
    {
        SelectionManager.Instance.SelectItem(itemState);
    }
}
