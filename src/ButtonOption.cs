/*
 * Holds one button's text, click action and colours; by default the text is black on a white
 * background.
 */
using UnityEngine;

public class ButtonOption
{
    public string ButtonName;
    public System.Action ButtonOnClick;
    public Color ButtonNameColor = Color.black;
    public Color ButtonBackgroundColor = Color.white;
}
