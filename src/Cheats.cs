/*
 * Draws debug buttons on every OnGUI pass. Each column is stepped by bool flags, so a button's
 * label and action change after it is pressed. The top right button first marks all arches as
 * discovered, then opens map 0. The button below it collects tablets, then places them, then
 * teleports the player to the big door. The Open bigDoor and Disable buttons are always drawn.
 */
using UnityEngine;

public class Cheats : MonoBehaviour {
	private void OnGUI() {
        MapCheats();
        TabletCheats();
    }

    bool allArchesDiscovered;
    private void MapCheats() {
        if (!allArchesDiscovered) {
            // Screen.width - 100 pins the 100x100 buttons to the right edge, stacked at y 0, 100
            // and 200.
            if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 100), "Discover\nAll Arches")) {
                allArchesDiscovered = true;
                CanvasInventory._CVI.DEBUG_AllArches();
            }
        } else if (allArchesDiscovered) {
            if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 100), "Map")) {
                MapControl._MC.OpenMap(0);
            }
        }

    }
    private bool allTabletsCollected;
    private bool allTabletsPlaced;
    private void TabletCheats(){
        if(!allTabletsCollected && !allTabletsPlaced) {
            if (GUI.Button(new Rect(Screen.width - 100, 100, 100, 100), "Collect\nAll Tablets")) {
                allTabletsCollected = true;
                // Marks tabletsByPos indices 0 through 5 as collected.
                for (int i = 0; i < 6; i++) {

                    TabletManager._tm.tabletsByPos[i] = true;
                }
            }
        }else if(allTabletsCollected && !allTabletsPlaced) {
            if (GUI.Button(new Rect(Screen.width - 100, 100, 100, 100), "Place\nAll Tablets")){
                allTabletsPlaced = true;
                // Calls DEBUG_Tablet five times, once per iteration.
                for(int i = 0; i < 5; i++) {
                    DoorMasterControl._DMC.DEBUG_Tablet();
                }
            }
        } else if (allTabletsCollected && allTabletsPlaced) {
            if (GUI.Button(new Rect(Screen.width - 100, 100, 100, 100), "Teleport\nTo Big Door")) {
                PlayerInfo._PI.transform.position = DoorMasterControl._DMC.transform.position;
            }
        }
        // Drawn whatever the flags say. It moves the player to the door object before opening it.
        if (GUI.Button(new Rect(Screen.width - 100, 200, 100, 100), "Open bigDoor")) {
            PlayerInfo._PI.transform.position = DoorMasterControl._DMC.transform.position;
            DoorMasterControl._DMC.OpenBigDoor();
        }

        // Deactivating this object stops OnGUI, so every cheat button disappears together.
        if (GUI.Button(new Rect(0, 0, 100, 100), "Disable")) {
            this.gameObject.SetActive(false);
        }
    }
}
