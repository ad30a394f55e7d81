/*
 * Maps shop ids to sprite names. Gem ids 1 to 6 each have a fixed name, and any other id falls
 * back to the name used for id 1. A character id becomes "ch_" plus the id with at least two
 * digits, e.g. 5 gives "ch_05".
 */
using UnityEngine;

public class UiSpriteName {
    public static string GetShopJem(int _id) {
        switch (_id) {
            case 1:
                return "Jem_free";
            case 2:
                return "jem1100";
            case 3:
                return "jem2200";
            case 4:
                return "jem3500";
            case 5:
                return "jem5500";
            case 6:
                return "Jem11000";
        }
        return "Jem_free";
    }

    internal static string GetShopCharacter(int _id) {
        return "ch_" + _id.ToString("00");
    }
}
