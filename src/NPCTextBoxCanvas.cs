/*
 * Fades a shared text box in or out, stepped from Update while a fade is running; NPCBox places it
 * with teleport and starts fades through _NPCanvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCTextBoxCanvas : MonoBehaviour
{
    [SerializeField] private Image[] images;
    [SerializeField] private Text overkey;
    [SerializeField] private Text enter;
    private float amount;
    private bool fadingIn;
    public static NPCTextBoxCanvas _NPCanvas;
    private Color c_full = new Color(1, 1, 1, 1), c_fullblack = new Color(0, 0, 0, 1), c_alphaBlack = new Color(0, 0, 0, 0), c_alpha = new Color(1, 1, 1, 0);
    private bool isFading;
    private float dir = 2;

    public void teleport(Vector3 v)
    {
        this.transform.position = v;
    }

    private void Awake()
    {
        _NPCanvas = this;
    }

    private void Update()
    {
        if (isFading)
        {
            fading();
        }
    }

    private void fading()
    {
        // At a rate of 2, a full fade takes 0.5 s; amount is not clamped, so it may end slightly
        // past 0 or 1 and the next fade starts from there, while Color.Lerp clamps the colours.
        amount += dir * Time.deltaTime;
        foreach(Image i in images)
        {
            i.color = Color.Lerp(c_alpha, c_full, amount);
        }
        enter.color = Color.Lerp(c_alphaBlack, c_fullblack, amount);
        if (fadingIn)
        {
            if(amount >= 1)
            {
                isFading = false;
            }
        }else if(!fadingIn && amount <= 0)
        {
            isFading = false;
        }
    }

    public void FadeIn(string txt)
    {
        enter.text = txt;
        // The absolute value makes the direction positive whatever the last fade left it.
        dir = Mathf.Abs(dir);
        fadingIn = true;
        isFading = true;
    }

    public void FadeOut()
    {
        dir = Mathf.Abs(dir);
        dir *= -1;
        fadingIn = false;
        isFading = true;
    }
}
