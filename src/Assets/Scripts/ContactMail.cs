// Plain stand-in for the mail client: it opens a mailto URL (Application.OpenURL) addressed to the game's support.
using UnityEngine;

public static class ContactMail
{
    const string ADDRESS = "support@example.com";

    public static void SendContactMail()
    {
        string body = "user_code : " + BackupLoginInfo.userCode + "\n";
        Application.OpenURL("mailto:" + ADDRESS + "?subject=" + System.Uri.EscapeDataString("[DomiDomi] Contact") + "&body=" + System.Uri.EscapeDataString(body));
    }
}
