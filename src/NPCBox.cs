/*
 * A trigger that shows or hides the shared NPC text box at this NPC's anchor when the player
 * enters or leaves in the Normal state, and records the first visit in SaveLoad.
 */
using UnityEngine;

public class NPCBox : MonoBehaviour
{
    [SerializeField] private Transform pos;
    private Vector3 doorcord;
    [SerializeField] private string textboxSays = string.Empty;
    [SerializeField] private int npcNumber = -1;
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            ShowBox();
            // npcNumber indexes SaveLoad.NPCVisted, so NPCCheck runs only on the first entry for
            // each NPC.
            if (!SaveLoad.NPCVisted[npcNumber])
            {
                SaveLoad.NPCVisted[npcNumber] = true; 
                SaveLoad.NPCCheck();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D c)
    {
        if(c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            HideBox();
        }
    }

    private void ShowBox()
    {
        NPCTextBoxCanvas._NPCanvas.teleport(pos.position);
        NPCTextBoxCanvas._NPCanvas.FadeIn(textboxSays);
    }

    private void HideBox()
    {
        NPCTextBoxCanvas._NPCanvas.FadeOut();
    }
}
