/*
 * Opens the device mail client with a mailto link holding a fixed feedback subject and an empty
 * body, both URL-escaped with spaces as %20.
 */
using UnityEngine;

public class SendMail : MonoBehaviour
{
    public void EmailUs()
    {
        string email = "feedback@dicegame.example";
        string emailSubject = MyEscapeURL("FEEDBACK/SUGGESTION");
        string emailBody = MyEscapeURL(string.Empty);

        Application.OpenURL("mailto:" + email + "?subject=" + emailSubject + "&body=" + emailBody);
    }

    // ** EscapeURL encodes spaces as '+', but mailto links need %20 ** //
    private string MyEscapeURL(string url)
    {
        // Example: "A B" escapes to "A+B" and becomes "A%20B".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
