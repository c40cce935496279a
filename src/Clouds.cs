using UnityEngine;

public class Clouds : MonoBehaviour {


    [SerializeField] float speed;
    [SerializeField] Renderer ren;
    Material mat;

    Vector2 scroller;

	// Use this for initialization
	void Start () {
        mat = ren.material; 
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        // Offset wraps back to 0 once it reaches 1, one full texture width, keeping the value
        // small.
        if(scroller.x < 1)
        {
            scroller.x += Time.deltaTime * speed;
        } else if(scroller.x >= 1)
        {
            scroller.x = 0;
        }
        mat.SetTextureOffset("_MainTex", scroller);
	}
}
