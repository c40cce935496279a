/// <summary>
/// Back button on the controls panel. A click goes through InputB, which closes the panel when it
/// is open.
/// </summary>
public class MainMenuControlsBack : MainMenuMouse
{
    //make back button close the controll menu
    public override void UseOnClick()
    {
        MainMenuControls._PM.CloseController();
    }
}
