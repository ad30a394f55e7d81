/*
 * Holds the signed-in player's session state in memory as a lazily created singleton. This covers
 * the user code and nickname, the selected character, chapter and stage, the wallet and
 * inventories, and the LocalDisk used for per-user persistence. Ready creates the instance on
 * first call and returns it; ins stays null until then. Only the character selection is mirrored
 * to disk here, while SetStage changes memory alone.
 */
using UnityEngine;

public class LocalPlayer
{
    public static LocalPlayer ins;
    public static LocalPlayer Ready()
    {
        if(ins == null)
        {
            ins = new LocalPlayer();
        }
        return ins;
    }

    //-----------------------------------//
    //---------------  MEMBERS

    public string nickName = "Dev";
    /// <summary>
    /// Empty until SetUserCode runs. LocalDisk builds its keys from this value, so it must be set
    /// before any disk reads.
    /// </summary>
    public string userCode = "";
    public int selectedCharacter = 1;
    public int selectedChapter = GameSetting.FISRT_CHAPTER;
    public int selectedStage = GameSetting.FIRST_STAGE;
    public Wallet wallet = new Wallet();
    public InvenChapter inven_chapter_stage = new InvenChapter();
    public InvenChapter inven_chapter_user = new InvenChapter();
    public InvenItem inven_item2 = new InvenItem();
    public InvenItem inven_char = new InvenItem();

    public LocalDisk localDisk = new LocalDisk();

    /// <summary>
    /// Falls back to GameUtil.TestEmail() when no PGoogleSigIn instance exists.
    /// </summary>
    public string email {
        get {
            if (PGoogleSigIn.ins == null)
            {
                return GameUtil.TestEmail();
            }
            return PGoogleSigIn.ins.email;
        }
    }

    public Chart_UserMap_Data selectedUserMapData;

    public bool IsSelectedStage(int _chapter, int _stage)
    {
        return selectedChapter == _chapter &&
               selectedStage == _stage;
    }

    public void SetSelectedCharacter(int _id)
    {
        selectedCharacter = _id;
        localDisk.SetSelectedCharacter(userCode, _id);
    }

    /// <summary>
    /// Overwrites the in-memory choice with the value saved for the current userCode, which is 1 if
    /// nothing was saved.
    /// </summary>
    public void SetSelectedCharacterByLocalDist()
    {
        selectedCharacter = localDisk.GetSelectedCharacter(userCode);
    }

    /// <summary>
    /// Clears only identity. Selections, wallet, inventories and cached disk values keep their
    /// contents.
    /// </summary>
    public void LogOut()
    {
        this.userCode = "";
        nickName = "";
    }

    internal bool HasNickName()
    {
        return !string.IsNullOrEmpty(nickName);
    }

    public void SetUserCode(string _code)
    {
        this.userCode = _code;
    }

    public void SetNickname(string s)
    {
        this.nickName = s;
    }

    public void SetStage(int _chapter, int _stage)
    {
        selectedChapter = _chapter;
        selectedStage = _stage;
    }

    public void Set_UserMap_Info(Chart_UserMap_Data _data)
    {
        selectedUserMapData = _data;
    }
}
