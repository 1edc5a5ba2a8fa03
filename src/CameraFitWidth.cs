/*
 * Sizes an orthographic camera every frame, in the editor too, so the design-resolution background
 * fills the screen. Screens at least as wide as the design ratio fit the design height; narrower
 * ones fit the design width.
 */
using UnityEngine;

[ExecuteAlways]
[RequireComponent(typeof(Camera))]
public class CameraFitWidth : MonoBehaviour
{
    // 设计参考分辨率（必须完全匹配你手绘背景的原始分辨率）
    public float designWidth = 1920f;
    public float designHeight = 1080f;
    
    // 如果你的素材是以像素为单位绘制的，这里通常填 100 (一个单位=1米，100像素=1米)
    public float pixelsPerUnit = 100f;

    void Update()
    {
        Camera cam = GetComponent<Camera>();
        if (!cam.orthographic) return;

        float currentRatio = (float)Screen.width / Screen.height;
        float targetRatio = designWidth / designHeight;

        if (currentRatio >= targetRatio)
        {
            // 屏幕比较宽或者比例一致（如 18:9），以高度为准，完美居中铺满
            cam.orthographicSize = (designHeight / pixelsPerUnit) / 2f;
        }
        else
        {
            // 屏幕比较窄（如 4:3 或竖屏平板），以宽度为准，保证水平左右不漏边
            float targetWidthInUnits = designWidth / pixelsPerUnit;
            // Example: a 1920x1080 design at 100 pixels per unit on a 4:3 screen gives 19.2 units
            // of width, and 19.2 / 1.333 / 2 = 7.2, against 5.4 on wider screens.
            cam.orthographicSize = (targetWidthInUnits / currentRatio) / 2f;
        }
    }
}
