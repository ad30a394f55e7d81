/*
 * Grants a reward to the local player: gold goes to the wallet and the listed item categories to
 * the item inventory; other categories are ignored.
 */
using UnityEngine;

public class GameSystem
{
	internal static void GiveItem (eItemCategory _category, int _itemCode, int _value) {
		switch (_category) {
		case eItemCategory.Gold:
			LocalPlayer.ins.wallet.PlusGold (_value);
			break;
		case eItemCategory.GameItem:
		case eItemCategory.Character:
		case eItemCategory.RpgCharacter:
		case eItemCategory.EvenuteCharacter:
			LocalPlayer.ins.inven_item2.Plus (_itemCode);
			break;
		}
	}
}
