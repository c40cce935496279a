/*
 * Draws a 100 by 100 button whose bottom-right corner sits at the screen centre (x = width/2 -
 * 100), in edit mode as well as play mode. Pressing it copies the serialized points array onto the
 * edge collider.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnalPolyPoints : MonoBehaviour {

    [SerializeField] Vector2 [] points;

    [SerializeField] EdgeCollider2D poly;


    void OnGUI()
    {
        float x = Screen.width;
        float y = Screen.height;

        x /= 2;
        y /= 2;
        x -= 100;
        y -= 100;

        if (GUI.Button(new Rect((int)x, (int)y, 100, 100), "Update\nPoly Points"))
        {
            UpdatePolyPoints();
        }
    }

    void UpdatePolyPoints()
    {
        poly.points = points;
    }
}
