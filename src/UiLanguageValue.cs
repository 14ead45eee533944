/*
 * Tags a language button with the language name that UISelectCurrentLanguage compares against the
 * current I2 language.
 */
using UnityEngine;

public class UiLanguageValue : MonoBehaviour
{
	public string langue;
}
