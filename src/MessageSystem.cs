using UnityEngine;
using UnityEngine.UI;

public class MessageSystem : MonoBehaviour
{
    public Text messageText;

    /// <summary>
    /// Shows message for time seconds; a newer message cancels the clearing of an older one.
    /// </summary>
    public void PlayMessage(string message, float time)
    {
        CancelInvoke("ClearMessage");
        messageText.text = message;
        Invoke("ClearMessage", time);
    }

    void ClearMessage()
    {
        messageText.text = "";
    }
}
