/*
 * Loads the text resource for the chosen language and overwrites the shared TextManager's fields
 * from its JSON. CheckLanguage must be called again after the language changes.
 */
using UnityEngine;

public class LanguageManager
{
    public static LanguageManager instance = new LanguageManager();
    public LANGUAGE language;

    public void CheckLanguage()
    {
        TextAsset textAsset = Resources.Load<TextAsset>(language == LANGUAGE.VIETNAMESE ? "Vietnamese" : "English");
        JsonUtility.FromJsonOverwrite(textAsset.text, TextManager.instance);
    }
}
