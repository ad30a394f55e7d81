/*
 * Holds the player's gold and gem balances in SInt fields. Every setter and adjuster updates a
 * balance and then raises the matching GameEvent with the new total as an int. The payment checks
 * only support gold: any other money type is treated as unpayable.
 */
using UnityEngine;

public class Wallet
{
    public SInt gold = new SInt();
    public SInt jem = new SInt();

    public void SetGold(string _v)
    {
        // int.Parse throws a FormatException on non-numeric text, so a bad string leaves the
        // balance unchanged and raises no event.
        SetGold(int.Parse(_v));
    }
    public void SetGold(int _v)
    {
        gold = _v;
        GameEvent.EventChangedPlayerGold((int)gold);
    }

    public void SetJem(string _v)
    {
        SetJem(int.Parse(_v));
    }
    public void SetJem(int _v)
    {
        jem = _v;
        GameEvent.EventChangedPlayerJem((int)jem);
    }


    public void MinusGold(int _v)
    {
        gold -= _v;
        GameEvent.EventChangedPlayerGold((int)gold);
    }

    public void MinusJem(int _v)
    {
        jem -= _v;
        GameEvent.EventChangedPlayerJem((int)jem);
    }

    public void PlusJem(int _v)
    {
        jem += _v;
        GameEvent.EventChangedPlayerJem((int)jem);
    }

    internal void PlusGold(int _v)
    {
        gold += _v;
        GameEvent.EventChangedPlayerGold((int)gold);
    }

    /// <summary>
    /// Only Gold is checked: a balance equal to the cost passes, and any other money type returns
    /// false.
    /// </summary>
    public bool IsCanPay(GameMoney _gameCost)
    {
        switch (_gameCost.moneyType)
        {
            case MoneyType.Gold:
                if ((int)gold < _gameCost.cost)
                    return false;
                break;
            default:
                return false;
        }
        return true;
    }


    /// <summary>
    /// Same rule as IsCanPay, but returns a PResult carrying a lack-of-coin message or an
    /// unknown-error message.
    /// </summary>
    public PResult CanPay(GameMoney _gameCost)
    {
        var result = new PResult();
        switch (_gameCost.moneyType)
        {
            case MoneyType.Gold:
                if ((int)gold < _gameCost.cost)
                    result.SetFail(ResultType.Fail, Msg.NET_ERR_COIN_LACK);
                else
                    result.SetSuccess();
                break;
            default:
                result.SetFail(ResultType.Fail, Msg.Err_Unknown);
                break;
        }

        return result;
    }

    internal void PlusMoney(eItemCategory _type, int _value)
    {
        // Categories other than Gem and Gold are ignored without any event.
        switch (_type)
        {
            case eItemCategory.Gem:
                PlusJem(_value);
                break;
            case eItemCategory.Gold:
                PlusGold(_value);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Raises two events, gems first and gold second, even when either amount is zero.
    /// </summary>
    internal void PlusMoney(int _gem, int _gold)
    {
        PlusJem(_gem);
        PlusGold(_gold);
    }
}
