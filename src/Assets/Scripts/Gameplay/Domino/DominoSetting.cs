/*
 * Holds five string parameters for a domino, set from outside and cleared by CleanParam, and reads
 * them as floats. param1Float and param2Float fall back to 0 when the text does not parse.
 */
#pragma warning disable 649
using UnityEngine;

public class DominoSetting : MonoBehaviour
{
	public string param1;
	public string param2;
	public string param3;
	public string param4;
	public string param5;

	public void CleanParam()
	{
		param1 = "";
		param2 = "";
		param3 = "";
		param4 = "";
		param5 = "";
	}

	public float param1Float
	{
		get
		{
			float temp = 0;
			float.TryParse(param1, out temp);

			return temp;
		}
	}

	public float param2Float
	{
		get
		{
			float temp = 0;
			float.TryParse(param2, out temp);

			return temp;
		}
	}

	//================================================ func
	public float GetFloat(int _index)
	{
		// float.Parse throws on text that is not a number, unlike the TryParse properties above.
		return float.Parse( GetParam(_index) );
	}

	//================================================ inner
	private string GetParam(int _index)
	{
		// Indexes 0 to 4 map to param1 to param5; any other index falls back to param1.
		switch(_index)
		{
			case 0:	return param1;
			case 1:	return param2;
			case 2:	return param3;
			case 3: return param4;
			case 4:	return param5;
		}

		return param1;
	}

}
