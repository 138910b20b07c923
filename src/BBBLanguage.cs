/*
 * Keeps three labels in the current SmartLocalization language and restores the language saved
 * under "Language" in PlayerPrefs, with "en" as the default. A click switches to langString and
 * saves it.
 */
using UnityEngine;
using SmartLocalization;

public class BBBLanguage : MonoBehaviour
{
	public UILabel BBBPetir;
	public UILabel BBBTanah;
	public UILabel BBBAngin;
	
	void Start()
	{
		LanguageManager languageManager = LanguageManager.Instance;
		languageManager.OnChangeLanguage += OnChangeLanguage;
		languageManager.ChangeLanguage(PlayerPrefs.GetString("Language","en"));
	}
	
	void OnDestroy()
	{
		// Unsubscribes only when a manager exists, so teardown does not go through Instance.
		if (LanguageManager.HasInstance)
		{
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}
	
	void OnChangeLanguage(LanguageManager thisLanguageManager)
	{
		BBBPetir.text = thisLanguageManager.GetTextValue("BBBLightning");
		BBBTanah.text = thisLanguageManager.GetTextValue("BBBEarth");
		BBBAngin.text = thisLanguageManager.GetTextValue("BBBWind");
	}
	
	public string langString;
	void OnClick(){
		LanguageManager.Instance.ChangeLanguage(langString);
		PlayerPrefs.SetString("Language",langString);
	}
}
