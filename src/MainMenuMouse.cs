/*
 * Forwards EventSystem pointer enter and click events to virtual hooks that subclasses override;
 * pointer exit is received but does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainMenuMouse : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        UseOnEnter();
    }
    public void OnPointerExit(PointerEventData eventData)
    {
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        UseOnClick();
    }

    public virtual void UseOnEnter()
    {

    }
    public virtual void UseOnClick()
    {
        
    }
}
