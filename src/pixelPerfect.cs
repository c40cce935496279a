using UnityEngine;

public class pixelPerfect : MonoBehaviour
{
    public int PIXELS_TO_UNITS;
    void Start()
    {
        float GAME_WIDTH = 480;
        float GAME_HEIGHT = 270;

        float aspectratio = GAME_WIDTH / GAME_HEIGHT;
        float currentaspectratio = (float)Screen.width / (float)Screen.height;

        // Reference view is 480x270; the size is half the height. Wider screens get
        // 135/PIXELS_TO_UNITS, so 30 gives 4.5.
        if (currentaspectratio >= aspectratio)
        {
            Camera.main.orthographicSize = (GAME_HEIGHT / 2) / PIXELS_TO_UNITS;
        }
        else
        {
            //Adjust Camera to see column
            float differenceInSize = aspectratio / currentaspectratio;
            // Narrower screens scale up to keep the full width. For example, 4:3 gives a factor of
            // 1.333, so 4.5 becomes 6.
            Camera.main.orthographicSize = (GAME_HEIGHT / 2) / PIXELS_TO_UNITS * differenceInSize;
        }


    }
}
