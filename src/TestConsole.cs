/*
 * Draws a developer screen with Unity's immediate-mode GUI, redrawn on every OnGUI call, where the
 * typed IV, key and input persist in private string fields between calls. The encrypt and decrypt
 * buttons pass the trimmed input with the IV and key to Encryption and store the returned text, or
 * the formatted exception, in the output field, which the next redraw shows.
 */
using System;
using UnityEngine;

public class TestConsole : MonoBehaviour
{
    #region Methods

    protected void OnGUI()
    {
        float margin = 5.0f;          // Pixels
        float verticalPos = margin;
        float fullWidth = Screen.width - margin * 2.0f;
        float keyLabelWidth = fullWidth * 0.2f;
        float keyControlWidth = fullWidth - keyLabelWidth - margin;
        // The two text areas split the height left after fixed rows, so a 755-pixel screen gives
        // 300 pixels each.
        float textBoxHeight = (Screen.height - 30.0f - 125.0f) / 2.0f;

        Rect keyLabelRect = new Rect(margin,                       verticalPos, keyLabelWidth,   25.0f);
        Rect keyControlRect = new Rect(margin + keyLabelWidth + margin, verticalPos, keyControlWidth, 25.0f);

        GUI.Label(keyLabelRect, "IV:");
        iv = GUI.TextField(keyControlRect, iv);

        verticalPos += 30.0f;
        keyLabelRect.y = verticalPos;
        keyControlRect.y = verticalPos;

        GUI.Label(keyLabelRect, "key:");
        key = GUI.TextField(keyControlRect, key);

        verticalPos += 30.0f;

        Rect inputLabelRect = new Rect(margin, verticalPos, fullWidth, 25.0f);
        Rect inputRect = new Rect(margin, inputLabelRect.y + inputLabelRect.height, fullWidth, textBoxHeight);

        GUI.Label(inputLabelRect, "Input:");
        input = GUI.TextArea(inputRect, input);

        // Skips past the label (25), the text area and one margin.
        verticalPos += 25.0f + inputRect.height + margin;

        Rect outputLabelRect = new Rect(margin, verticalPos, fullWidth, 25.0f);
        Rect outputRect = new Rect(margin, outputLabelRect.y + outputLabelRect.height, fullWidth, textBoxHeight);

        GUI.Label(outputLabelRect, "Output:");
        // The returned text is discarded, so edits in this box never reach the output field.
        GUI.TextArea(outputRect, output);

        verticalPos += 25.0f + outputRect.height + margin;

        // Only controls drawn after this line are affected, so just the two buttons stay disabled
        // until IV, key and input are all non-empty.
        GUI.enabled = !string.IsNullOrEmpty(iv) &&
            !string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(input);

        // Subtracting three 5-pixel margins means an 815-pixel screen gives two 400-pixel buttons.
        float actionButtonWidth = (Screen.width - 15.0f) / 2.0f;

        Rect actionButtonRect = new Rect(margin, verticalPos, actionButtonWidth, 25.0f);

        if (GUI.Button(actionButtonRect, "ENCRYPT!"))
        {
            Encrypt();
        }

        actionButtonRect.x += actionButtonRect.width + margin;

        if (GUI.Button(actionButtonRect, "DECRYPT!"))
        {
            Decrypt();
        }
    }

    private void Encrypt()
    {
        try
        {
            // Trailing spaces, tabs and newlines are cut first, so "abc \n" is encrypted as "abc".
            output = Encryption.Encrypt(input.TrimEnd(trimmedCharacters), iv, key);
        }
        catch(Exception e)
        {
            // Any failure is shown in the output box and never propagates out of OnGUI.
            output = ExceptionToString(e);
        }
    }

    private void Decrypt()
    {
        try
        {
            output = Encryption.Decrypt(input.TrimEnd(trimmedCharacters), iv, key);
        }
        catch(Exception e)
        {
            output = ExceptionToString(e);
        }
    }

    private static string ExceptionToString(Exception e)
    {
        return string.Format("Exception: {0}", e);
    }

    #endregion Methods

    #region Fields

    private string iv = string.Empty;
    private string key = string.Empty;
    private string input = string.Empty;
    private string output = string.Empty;

    private readonly char[] trimmedCharacters = new char[] { ' ', '\t', '\n' };

    #endregion Fields
}
