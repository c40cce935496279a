using UnityEngine;

public class MainMenuSelections : MainMenuMouse
{
    [SerializeField] MainMenuControls.selectedItems sItem;

    [SerializeField] MainMenuControls.QuestionItems qItem = MainMenuControls.QuestionItems.Null;

    public override void UseOnClick()
    {
        PlayerInfo._PI.setKeyboard(); //so that if the player uses a controller & the mouse it keeps track as well

        // Null marks a main list item. Any other value sends the click to the new game question.
        if (qItem == MainMenuControls.QuestionItems.Null)
        {
            MainMenuControls._PM.Select(sItem);
            MainMenuControls._PM.SelectClick();
        }
            
        else
            MainMenuControls._PM.SelectQuestionClick();
    }
}
