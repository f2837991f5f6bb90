/*
 * Drives an in-game text terminal: it reads a typed command, echoes it under a drive-path prompt,
 * passes it to TerminalCommands.ExecuteBasic with the grid manager and types the returned lines
 * out one character at a time. All output rows are children of msgList, and the input row is moved
 * back to the end after every change so it stays at the bottom. Start must run first to measure
 * heightPad, which sizes each response row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TerminalManager : MonoBehaviour
{
    public GameObject directoryLine;

    public GameObject responseLine;

    public UnityEngine.UI.InputField terminalInput;

    public GameObject userInputLine;

    public UnityEngine.UI.ScrollRect scroller;

    public GameObject msgList;

    /// <summary>
    /// Response row height plus 6, set in Start; for a 20-unit row, each typed response grows
    /// msgList by 26.
    /// </summary>
    private float heightPad;

    public GridManagement gm;

    /// <summary>
    /// Only the most recent command is kept, so Up Arrow recalls one level of history and Down
    /// Arrow clears the field.
    /// </summary>
    private string last_command;

    void Update()
    {
        terminalInput.ActivateInputField();
    }

    private void OnGUI()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
            terminalInput.text = last_command;

        if (Input.GetKeyDown(KeyCode.DownArrow))
            terminalInput.text = "";

        // Goes on only when the field has focus, is not empty, and Return went down this frame.
        if (!terminalInput.isFocused || terminalInput.text == "" || !Input.GetKeyDown(KeyCode.Return))
            return;

        var cmd = terminalInput.text;
        last_command = terminalInput.text;
        terminalInput.text = "";

        // The echo row shows the prompt in its first Text child and the command in its second.
        GameObject go = Instantiate(directoryLine, msgList.transform);
        go.transform.SetAsLastSibling();
        go.GetComponentsInChildren<Text>()[0].text = VirtualFileSystem.GetDrivePath() + ">";
        go.GetComponentsInChildren<Text>()[1].text = cmd;
        go.GetComponentsInChildren<Text>()[1].alignment = TextAnchor.MiddleCenter;

        List<string> responses = TerminalCommands.ExecuteBasic(cmd, gm);
        // The coroutine types the output over later frames, so the lines below run before any
        // response text is visible.
        StartCoroutine(addInterpreterResponse(responses));

        userInputLine.transform.SetAsLastSibling();
        terminalInput.ActivateInputField();
        terminalInput.Select();
        userInputLine.GetComponentsInChildren<Text>()[0].text = VirtualFileSystem.GetDrivePath() + ">";

        // Forces layout to rebuild now so the scroll reset at the end applies to the new content
        // height.
        Canvas.ForceUpdateCanvases();
        LayoutRebuilder.ForceRebuildLayoutImmediate(msgList.GetComponent<RectTransform>());

        if (responses.Count > 0)
        {
            // The first response string doubles as a control signal; clearScreen also stops the
            // typing coroutine just started, so the word clear is not left on screen.
            if (responses[0] == "clear")
                clearScreen();
            if (responses[0] == "Shutting Down")
                Application.Quit();
        }

        // A normalized position of 0 scrolls to the bottom.
        scroller.verticalNormalizedPosition = 0f;
    }

    public void clearScreen()
    {
        StopAllCoroutines();
        Transform transformComponent = msgList.transform;
        for (int i = 0; i < transformComponent.childCount; i++)
        {
            Transform child = transformComponent.GetChild(i);
            // The input row is skipped so it survives the clear.
            if (child.gameObject != userInputLine)
                GameObject.Destroy(child.gameObject);
        }
        userInputLine.transform.SetAsLastSibling();
    }

    public void clearScreenSudo()
    {
        Transform transformComponent = msgList.transform;
        for (int i = 0; i < transformComponent.childCount; i++)
        {
            Transform child = transformComponent.GetChild(i);
            if (child.gameObject != userInputLine)
                GameObject.Destroy(child.gameObject);
        }
        userInputLine.transform.SetAsLastSibling();
    }

    private float getHighResponses(List<string> responses)
    {
        float height = 0f;
        for (int i = 0; i < responses.Count; i++)
            height += heightPad + 6f;
        return height;
    }

    /// <summary>
    /// Adds one row per response, types it with a 0.01 second pause per character and rebuilds
    /// layout after each character.
    /// </summary>
    IEnumerator addInterpreterResponse(List<string> responses)
    {
        for (int responsePointer = 0; responsePointer < responses.Count; responsePointer++)
        {
            var go = Instantiate(responseLine, msgList.transform);
            go.transform.SetAsLastSibling();
            var size = msgList.GetComponent<RectTransform>().sizeDelta;
            msgList.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, size.y + heightPad);
            go.GetComponentsInChildren<Text>()[0].text = "";

            string response = responses[responsePointer];
            for (int charPointer = 0; charPointer < response.Length; charPointer++)
            {
                char currentChar = response[charPointer];
                go.GetComponentsInChildren<Text>()[0].text += currentChar.ToString();
                yield return new WaitForSeconds(0.01f);
                // Appended rows push the input row up, so it is moved back to the end on every
                // step.
                userInputLine.transform.SetAsLastSibling();
                Canvas.ForceUpdateCanvases();
                LayoutRebuilder.ForceRebuildLayoutImmediate(msgList.GetComponent<RectTransform>());
            }

            scroller.verticalNormalizedPosition = 0f;
        }
    }

    void Start()
    {
        // Resets the sudo flag stored in PlayerPrefs at each start.
        PlayerPrefs.SetInt("sudo", 0);
        last_command = "";
        RectTransform rt = responseLine.GetComponent<RectTransform>();
        heightPad = rt.rect.height + 6f;
        terminalInput.ActivateInputField();
        terminalInput.Select();
    }
}
