/*
 * Switches the localization language from the keyboard: C picks Chinese, D picks English, and
 * ChangeLanguage stores the enum member's name as LocalizationManager's current language string.
 */
using UnityEngine;
using I2.Loc;

public class TestLanguage : MonoBehaviour {
	public LanguageType languageType;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.C))
        {
            ChangeLanguage(LanguageType.Chinese);
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            ChangeLanguage(LanguageType.English);
        }
	}

    public void ChangeLanguage(LanguageType language)
    {
        LocalizationManager.CurrentLanguage = language.ToString();
    }
}
