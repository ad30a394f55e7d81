using System;
using System.Collections.Generic;

// the gacha prizes (Resources/Chart/Chart_Gacha.txt); id is the server's item code, a character prize's the character id
public class Chart_Gacha
{
	public static Dictionary<int, Chart_Gacha_Data> dicData = new Dictionary<int, Chart_Gacha_Data>();

	internal static void Load()
	{
		dicData = Chart_Manager.ReadDic("Chart_Gacha", "id", row => new Chart_Gacha_Data {
			id = row.Int("id"),
			icon_name = row["icon_name"],
			name_id = row.Int("name_id"),
			item_value = row.Int("item_value"),
			itemCategoryE = (eItemCategory)Enum.Parse(typeof(eItemCategory), row["item_category"]),
		});
	}
}

public class Chart_Gacha_Data
{
	public int id;
	public string icon_name;
	public int name_id;
	public int item_value;
	public eItemCategory itemCategoryE;
}
