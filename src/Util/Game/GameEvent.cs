/*
 * Singleton MonoBehaviour that relays game-wide changes (difficulty, gold, gems, stage selection,
 * login, balance, catch count) through C# events. Each event starts with an empty handler, so
 * raising it never hits a null delegate even with no subscribers. The static raise methods do
 * nothing while no instance exists.
 */
using UnityEngine;
using System;
public class GameEvent : MonoBehaviour
{
    /// <summary>
    /// Starting with an empty handler means the raise call below needs no null check on the
    /// delegate.
    /// </summary>
    public event Action<Difficulty> onChangedDifficulty = (Difficulty _difficulty) => { };

    public static GameEvent ins { get; private set; }
    /// <summary>
    /// Awake sets the singleton, and OnDestroy clears it only while it still points to this
    /// instance.
    /// </summary>
    void Awake()
    {
        ins = this;
    }
    void OnDestroy()
    {
        if(ins == this)
        {
            ins = null;    
        }
        
    }
    
    /// <summary>
    /// Unlike the static raisers, this and Event_ChagedCatchCount are instance methods, so callers
    /// must already hold the instance.
    /// </summary>
    public void EventChangedDifficulty(Difficulty _difficulty)
    {
        onChangedDifficulty(_difficulty);
    }

    public event Action<int> onChangedPlayerGold = (int _v) => { };
    /// <summary>
    /// Skipped silently when no GameEvent is alive, so a gold change raised before the object
    /// exists or after it is destroyed reaches no listener.
    /// </summary>
    public static void EventChangedPlayerGold(int _v)
    {
        if (ins != null)
        {
            ins.onChangedPlayerGold(_v);
        }
    }

    public event Action<int> onChangedPlayerJem = (int _v) => { };
    public static void EventChangedPlayerJem(int _v)
    {
        if (ins != null)
        {
            ins.onChangedPlayerJem(_v);
        }
    }

    public event Action<int,int> on_ui_selectedStage = (int _a,int _b) => { };
    public static void Event_Ui_SelectedStage(int _chapter, int _stage)
    {
        if (ins != null)
        {
            ins.on_ui_selectedStage(_chapter, _stage);
        }
    }

    public event Action on_mpay_login = () => { };
    internal static void Event_Mpay_Login()
    {
        if (ins != null)
        {
            ins.on_mpay_login();
        }
    }

    public event Action<string> on_mpay_changed_balance = (string _balance) => { };
    public static void Event_Mpay_Changed_Balance(string _balance)
    {
        if (ins != null)
        {
            ins.on_mpay_changed_balance(_balance);
        }
    }

    public event Action<int> onChagedCatchCount = (int _n) => { };
    public void Event_ChagedCatchCount(int _n)
    {
        onChagedCatchCount(_n);
    }




}
