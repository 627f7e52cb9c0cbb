/*
 * Handles a code entry panel. Two built-in codes set the Overdrive flag and open the debug page at
 * once. Any other code goes to a server, and its JSON reply can do the same. The panel closes when
 * the request ends, whether it succeeded or failed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GiftCodeInfor
{
    public string data;
}

public class GiftCodePage : MonoBehaviour
{
    public InputField Input;
    public string ServerAddress = "https://hp.sydelio.example";

    public void ButtonDoneClick()
    {
        // A built-in code skips the network request entirely.
        if (Input.text == "debugcode1" || Input.text == "debugcode2")
        {
            PlayerPrefs.SetString("Overdrive", "true");
            UIManager.Instance.DebugPage.gameObject.SetActive(true);
            gameObject.SetActive(false);
            return;
        }
        StartCoroutine(CheckGiftCode(Input.text));
    }

    public void ButtonCloseClick()
    {
        gameObject.SetActive(false);
    }

    public IEnumerator CheckGiftCode(string code)
    {
        // The typed text is URL-escaped so that spaces or symbols in a code stay within one path
        // segment.
        string link = ServerAddress + "/api/overdrive/" + System.Uri.EscapeDataString(Input.text);
        Debug.Log(link);
        WWW client = new WWW(link);

        yield return new WaitUntil(() => client.isDone);

        if (string.IsNullOrEmpty(client.error))
        {
            GiftCodeInfor data = JsonUtility.FromJson<GiftCodeInfor>(client.text);

            // Only a reply whose data field is exactly Debug turns on the flag.
            if (data.data == "Debug")
            {
                PlayerPrefs.SetString("Overdrive", "true");
                UIManager.Instance.DebugPage.gameObject.SetActive(true);
            }

            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        client.Dispose();
    }
}
