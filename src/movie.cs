/*
 * Animates a sprite sheet on this object's renderer. Each frame it sets the main texture's scale
 * to one cell and moves its offset, stepping at fps cells per second through totalCells cells of a
 * colCount by rowCount grid.
 */
using UnityEngine;

[System.Serializable]
public class movie : MonoBehaviour {
    public int colCount = 4;
    public int rowCount = 4;

    public int rowNumber;
    public int colNumber;
    public int totalCells = 4;
    public int fps = 10;
    public Vector2 offset;

    // Use this for initialization
    public void Start() {

    }

    // Update is called once per frame
    public void Update() {
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }


    public void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps) {
        int index = (int)(Time.time * fps);
        index = index % totalCells;

        //Size of every cell
        float sizeX = 1.0f / colCount;
        float sizeY = 1.0f / rowCount;
        Vector2 size = new Vector2(sizeX, sizeY);

        var u = index % colCount;
        var v = index / colCount;

        // With a 4 by 4 grid, index 5 and colNumber and rowNumber at 0, u is 1, v is 1 and size is
        // 0.25, giving offset (0.25, 0.5). v counts rows down from the top because texture y
        // starts at the bottom.
        offset = new Vector2((u + colNumber) * size.x, (1.0f - size.y) - (v + rowNumber) * size.y);

        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }
}
