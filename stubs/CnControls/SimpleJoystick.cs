// A plain stand-in for the outside on-screen controls package: the game only declares a joystick field.
namespace CnControls
{
    public class SimpleJoystick : UnityEngine.MonoBehaviour { }
}
