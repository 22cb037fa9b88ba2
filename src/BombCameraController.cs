/*
 * Draws filterTex over this camera's screen area and, when asked, destroys the camera object 2
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class BombCameraController : MonoBehaviour
{
    public Texture2D filterTex;

    void OnGUI()
    {
        Rect bombCamRect = camera.pixelRect;
        // pixelRect measures y upward from the bottom, while GUI measures it downward, hence
        // Screen.height - y - height.
        GUI.DrawTexture(new Rect(bombCamRect.x, Screen.height - bombCamRect.y - bombCamRect.height, bombCamRect.width, bombCamRect.height),
            filterTex, ScaleMode.StretchToFill);
    }

    public void SelfDestruct()
    {
        StartCoroutine(DelayedDestruct());
    }

    IEnumerator DelayedDestruct()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
