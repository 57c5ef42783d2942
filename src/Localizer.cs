/*
 * Attaches to a UI Text and re-runs UpdateText whenever LocalizationManager raises its
 * language-changed event, subscribing in Awake and unsubscribing on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localizer : MonoBehaviour
{
    // Token id to localize.
    public LanguageTokens token;

    // Reference for cachin the UI Text component.
    private Text _textField;

    #region Unity

    void Awake()
    {
        LocalizationManager.LanguageChangedEvent += OnLanguageChanged;
        _textField = GetComponent<Text>();
        UpdateText();
    }


    #endregion

    #region Functions

    void UpdateText()
    {
    }

    void OnLanguageChanged()
    {
        UpdateText();
    }

    void OnDestroy()
    {
        // The event is static, so without this the handler would keep referencing this destroyed
        // component and would still be called.
        LocalizationManager.LanguageChangedEvent -= OnLanguageChanged;
    }

    #endregion

}
