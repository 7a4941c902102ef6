/*
 * Declares LevelPanel, whose static EntetScprit accepts its arguments and does nothing.
 */
using UnityEngine;
using Cross;

public class LevelPanel {
    public LevelPanel() {
        
    }

    public static void EntetScprit(uint ltpid, int npcid=0, int diff = 1, bool buy_enter_lvl = false, bool isOffline = false) {
    }
}
