/*
 * On each left mouse press, logs the name and layer of the first 3D collider hit by a ray from the
 * main camera through the cursor, or logs that nothing was hit.
 */
using UnityEngine;

public class RaycastDebugger : MonoBehaviour
{
    /// <summary>
    /// Only the 3D physics system is queried, up to 1000 units, so objects with only 2D colliders
    /// report nothing.
    /// </summary>
    void Update()
    {
        // 监听鼠标左键点击 (Mouse Button 0)
        if (Input.GetMouseButtonDown(0))
        {
            // 定义射线的起点和方向：基于鼠标当前位置映射到 3D 空间
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
            
            // 声明一个用于存储射线碰撞信息的变量
            RaycastHit hitInfo; 

            // 执行射线投射：参数包括射线、碰撞信息输出、最大距离
            if (Physics.Raycast(ray, out hitInfo, 1000f)) 
            {
                // 如果命中了物体，打印碰撞到的物体名称和所属的层级 (Layer) 名称
                Debug.Log("Hit Object: " + hitInfo.collider.gameObject.name + " | Layer: " + LayerMask.LayerToName(hitInfo.collider.gameObject.layer)); 
            }
            else
            {
                // 如果没有命中任何物体，打印未命中的提示
                Debug.Log("Hit nothing"); 
            }
        }
    }
}
