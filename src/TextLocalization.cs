/*
 * Shows the translation of langName in this object's Text. Start registers with LanguageManager so
 * a language change calls UpdateText again; an unknown key shows an empty string.
 */
using UnityEngine;
using UnityEngine.UI;
using Game;

public class TextLocalization : MonoBehaviour
{
    private Text text;

    public string langName;

    public TextLocalization()
    {
    }

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
        LanguageManager.GetInstance().RegisterTextLocalization(this);
        UpdateText();
    }

    public void UpdateText()
    {
        text.text = LanguageManager.GetInstance()[langName];
    }
}
