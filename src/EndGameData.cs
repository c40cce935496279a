/*
 * Serializable record holding one bool array, NPCsVisted, and nothing else.
 */
using System;
[Serializable]

class EndGameData
{
    public bool[] NPCsVisted;

}
