using UnityEngine;

public class UVScroll : MonoBehaviour
{
    [SerializeField] Renderer ren;  //The renderer, because it has the shader attached
    [SerializeField] float speed;   //the speed the funti should scroll          
    Vector2 offset = new Vector2(0, 0); //the x and y start of the scrolling
    void Start()
    {
        //Ushally don't need to do anything here.
    }
    void Update()
    {
        Scroll();   //Every frame, scroll.
    }
    void Scroll()
    {
        // At a speed of 0.5 the texture wraps every 2 seconds.
        offset.x += Time.deltaTime * speed; //Offset - progressivley over a second
        if (offset.x > 1f)                  //Then when we reach our first value (1)
        {                                   //which is kind of like math formed from the beginning of time
            // Resetting to 0 instead of subtracting 1 drops the overshoot, which can cause a tiny
            // jump at each wrap.
            offset.x = 0;                   //eg. a scrolling animation is a 0-1f process. any other value defors from the atlas I believe
        }

        // Renderer.material gives this object its own material instance, so the other users of the
        // shared material are not scrolled.
        ren.material.SetTextureOffset("_MainTex", offset);  //WE make it all happen by scrolling along the texture (we could use a non-atlas too)
    }
}
