/*
 * Keeps the game's current language in static state, persists the player's choice in PlayerPrefs
 * and notifies listeners when it changes. Init reads the saved value and passes it to
 * ChangeLanguage. ChangeLanguage resolves Language.Default to the device language, stores the
 * unresolved choice and raises LanguageChangedEvent after a short delay, through a coroutine on a
 * lazily created host object. GetLanguageCode maps each Language value to a short code string.
 */
using System;
using System.Collections;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    private const string SelectedLanguageCodeKey = "SelectedLanguageCode";
    private const string DefaultLanguageCode = "en";
    private const string LocalizationManagerGameObjectName = "LocalizationManager";

    private static LocalizationManager instance;



    /// <summary>
    /// Starts with an empty handler so it can be invoked without a null check even when no listener
    /// is attached; subscribers cannot remove that initial handler.
    /// </summary>
    public static event Action LanguageChangedEvent = () => { };


    private static Language currentLanguage;

    public static Language CurrentLanguage
    {
        get { return currentLanguage; }
    }

    /// <summary>
    /// True for Chinese, Thai, Korean, Armenian and Japanese. The check uses the resolved language,
    /// so a saved Default that resolved to Japanese also counts.
    /// </summary>
    public static bool IsNotLatino
    {
        get
        {
            return currentLanguage == Language.Chinese || currentLanguage == Language.Thai || currentLanguage == Language.Korean
                || currentLanguage == Language.Armenian || currentLanguage == Language.Japanese;
        }
    }


    /// <summary>
    /// Must run before CurrentLanguage is read, since until then currentLanguage holds the enum's
    /// zero value. PlayerPrefs returns 0 when nothing was saved, so a first launch uses whatever
    /// Language value 0 is.
    /// </summary>
    public static void Init()
    {
        currentLanguage = GetSavedLanguageCode();
        ChangeLanguage(currentLanguage);
    }

    public static void ChangeLanguage(Language language)
    {
        // Only Default is resolved. A device set to Spanish turns Default into Spanish, while an
        // unmapped device language yields Default again, which GetLanguageCode reports as "en".
        currentLanguage = (language == Language.Default) ? GetSystemLanguage() : language;

        UpdateLanguageManager();

        // Saves the requested value rather than the resolved one, so choosing Default keeps
        // following the device language on later launches.
        SaveSelectedLanguage(language);

        // Each call starts its own coroutine, so two changes within 0.1 seconds raise the event
        // twice, both after currentLanguage already holds the later value.
        Instance.StartCoroutine(OnLanguageChanged());
    }

    /// <summary>
    /// Lazily creates its own GameObject, kept across scene loads, that runs OnLanguageChanged.
    /// </summary>
    private static LocalizationManager Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject(LocalizationManagerGameObjectName);
                instance = go.AddComponent<LocalizationManager>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }


    private static void UpdateLanguageManager()
    {
        string languageCode = GetLanguageCode(currentLanguage);
    }

    #region Functions

    private static Language GetSavedLanguageCode()
    {
        // The second argument is returned when the key has never been written.
        return (Language)PlayerPrefs.GetInt(SelectedLanguageCodeKey, 0);
    }

    private static void SaveSelectedLanguage(Language languageCode)
    {
        PlayerPrefs.SetInt(SelectedLanguageCodeKey, (int)languageCode);
    }

    /// <summary>
    /// Raises the event 0.1 seconds later, as a coroutine that ChangeLanguage starts.
    /// </summary>
    private static IEnumerator OnLanguageChanged()
    {
        yield return new WaitForSeconds(0.1f);
        LanguageChangedEvent();
    }

    private static Language GetSystemLanguage()
    {
        SystemLanguage systemLanguage = Application.systemLanguage;

        Language language;

        // Device languages without a case here fall to Default, so Armenian, PortugueseBr and Auto
        // can only be set by explicit selection.
        switch (systemLanguage)
        {
            case SystemLanguage.English: language = Language.English; break;
            case SystemLanguage.Spanish: language = Language.Spanish; break;
            case SystemLanguage.Chinese: language = Language.Chinese; break;
            case SystemLanguage.Korean: language = Language.Korean; break;
            case SystemLanguage.French: language = Language.French; break;
            case SystemLanguage.German: language = Language.German; break;
            case SystemLanguage.Italian: language = Language.Italian; break;
            case SystemLanguage.Portuguese: language = Language.Portuguese; break;
            case SystemLanguage.Danish: language = Language.Danish; break;
            case SystemLanguage.Thai: language = Language.Thai; break;
            case SystemLanguage.Russian: language = Language.Russian; break;
            case SystemLanguage.Bulgarian: language = Language.Bulgarian; break;
            case SystemLanguage.Ukrainian: language = Language.Ukrainian; break;
            case SystemLanguage.Turkish: language = Language.Turkish; break;
            case SystemLanguage.Japanese: language = Language.Japanese; break;
            case SystemLanguage.Greek: language = Language.Greek; break;
            default: language = Language.Default; break;
        }

        return language;
    }

    public static string GetLanguageCode(Language language)
    {
        // Any Language value without a case below keeps this "en" fallback.
        string languageLpCode = DefaultLanguageCode;

        switch (language)
        {
            // Auto yields "auto" rather than a real language code.
            case Language.Auto: languageLpCode = "auto"; break;
            case Language.Default: languageLpCode = DefaultLanguageCode; break;
            case Language.English: languageLpCode = DefaultLanguageCode; break;
            case Language.Spanish: languageLpCode = "es"; break;
            case Language.Chinese: languageLpCode = "zh-CN"; break;
            case Language.Korean: languageLpCode = "ko"; break;
            case Language.French: languageLpCode = "fr"; break;
            case Language.German: languageLpCode = "de"; break;
            case Language.Turkish: languageLpCode = "tr"; break;
            case Language.Italian: languageLpCode = "it"; break;
            case Language.Ukrainian: languageLpCode = "uk"; break;
            case Language.Bulgarian: languageLpCode = "bg"; break;
            case Language.Russian: languageLpCode = "ru"; break;
            case Language.Thai: languageLpCode = "th"; break;
            case Language.Danish: languageLpCode = "da"; break;
            case Language.Portuguese: languageLpCode = "pt"; break;
            case Language.PortugueseBr: languageLpCode = "pt-BR"; break;
            case Language.Japanese: languageLpCode = "ja"; break;
            case Language.Armenian: languageLpCode = "hy"; break;
            case Language.Greek: languageLpCode = "el"; break;
        }
        return languageLpCode;
    }

    #endregion
}
