/*
 * Letterboxes or pillarboxes the camera so the drawn area keeps a 1920:1000 aspect ratio. It then
 * places topBlocker at the screen height plus fixed offsets chosen by the aspect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CameraForAndroid : MonoBehaviour
{
    public Image topBlocker;

    // Start is called before the first frame update
    void Start()
    {
        float defaultAspect = 16.0f / 9.0f;
        defaultAspect = 1920f / 1000f;

        float currentAspect = (float)Screen.width / (float)Screen.height;
        // On a 2400x1080 screen the aspect is 2.22 and scaleHeight is 1.157, so the else branch
        // gives width 0.864 and x 0.068 (pillarbox). On a 4:3 screen scaleHeight is 0.694, giving
        // height 0.694 and y 0.153 (letterbox).
        float scaleHeight = currentAspect / defaultAspect;

        Camera camera = GetComponent<Camera>();

        Rect rect = camera.rect;

        if (scaleHeight < 1.0f)
        {
            rect.width = 1.0f;
            rect.height = scaleHeight;
            rect.x = 0.0f;
            rect.y = (1.0f - scaleHeight) / 2.0f;
        }
        else
        {
            float scaleWidth = 1.0f / scaleHeight;

            rect.width = scaleWidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scaleWidth) / 2.0f;
            rect.y = 0.0f;
        }

        camera.rect = rect;

        float NewTopblockerPos = Screen.height;
        // The checks add up. Aspect above 1.75 adds 49 + 17 + 13 = 79, above 1.7 up to 1.75 adds
        // 30, and anything else adds 13.
        if (currentAspect > 1.75)
        {
            NewTopblockerPos += 49;
        }
        if (currentAspect > 1.7)
        {
            NewTopblockerPos += 17;
        }
        NewTopblockerPos += 13;

        topBlocker.transform.position = new Vector2(topBlocker.transform.position.x, NewTopblockerPos);
    }
}
