/*
 * Keeps the cursor hidden and locked each frame while able is true, and shows and frees it
 * otherwise. Escape flips able, and a held left button sets it back to true.
 */
using UnityEngine;

[System.Serializable]
public class mousehide : MonoBehaviour {
    public bool able = true;
    public void Start() {
    }

    public void Update() {

        if (able == true)
        {
            Screen.showCursor = false;
            Screen.lockCursor = true;
        }
        else
        {
            Screen.showCursor = true;
            Screen.lockCursor = false;
        }




   
        // The toggle runs after the cursor state is applied, so it takes effect on the next frame.
        if (Input.GetKeyDown(KeyCode.Escape))
            if (able == true)
                able = false;
            else
                able = true;
        if (Input.GetMouseButton(0))
            able = true;
        

    }
}
