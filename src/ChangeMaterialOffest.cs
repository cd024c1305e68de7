/*
 * Scrolls the renderer's main texture offset at a set speed each frame, in scaled or unscaled
 * time, and keeps each axis within about -1 to 1.
 */
using UnityEngine;

public class ChangeMaterialOffest : MonoBehaviour {
		
		/// <summary>
    /// 横向偏移
    /// </summary>
    public float x;
    /// <summary>
    /// 纵向偏移
    /// </summary>
    public float y;
    Renderer thisRenderer;

    public bool isIgnoreTimeScale;

    float MoveX;
    float MoveY;

    Vector2 V2 = Vector2.zero;

    void Awake() {
        thisRenderer = GetComponent<Renderer>();
        thisRenderer.material.mainTextureOffset = Vector2.zero;
    }

    void OnEnable() {
        // Re-enabling restores the inspector speeds, so a speed from setMove lasts only until the
        // next enable; the offset itself is kept.
        MoveX = x;
        MoveY = y;
    }

    void Update() {
        if (isIgnoreTimeScale) {
            V2 = new Vector2(V2.x + MoveX * Time.unscaledDeltaTime, V2.y + MoveY * Time.unscaledDeltaTime);
        }
        else {
            V2 = new Vector2(V2.x + MoveX * Time.deltaTime, V2.y + MoveY * Time.deltaTime);
        }

        // Wraps by one unit, e.g. 1.03 becomes 0.03. Texture tiling repeats, so the picture looks
        // the same.
        if (V2.x > 1) V2.x--;
        else if (V2.x < -1) V2.x++;
        if (V2.y > 1) V2.y--;
        else if (V2.y < -1) V2.y++;
        thisRenderer.sharedMaterial.mainTextureOffset = V2;
    }

    /// <summary>
    /// 设置移动速度
    /// </summary>
    /// <param name="moveX"></param>
    /// <param name="moveY"></param>
    public void setMove(float moveX, float moveY) {
        MoveX = moveX;
        MoveY = moveY;
    }
}
