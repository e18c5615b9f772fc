/*
 * Localized text components. While enabled, the text is filled from LanguageManager using the
 * serialized _LanguageID, at once and again on each OnLanguageChanged event. The UGUI subclass
 * writes it to a required Text component.
 */
using System.Diagnostics;
using UnityEngine;

public abstract class LanguageText : MonoBehaviour {

    [SerializeField] private string _LanguageID;

    protected abstract void SyncText();

    [Conditional("UNITY_EDITOR")]
    public void Reset()
    {

    }

    protected virtual void Awake()
    {

    }

    protected virtual void Start()
    {

    }

    protected virtual void OnEnable()
    {
        // Synced on enable because the listener is removed while disabled, so a language change
        // made then must be caught up here.
        SyncText();
        EventCentre.AddListener(GameEventType.OnLanguageChanged, SyncText);
    }

    protected virtual void OnDisable()
    {
        EventCentre.RemoveListener(GameEventType.OnLanguageChanged, SyncText);
    }

    protected virtual void OnDestroy()
    {

    }

    protected virtual void Update()
    {

    }

    protected string GetLanguageText()
    {
        return LanguageManager.Instance.GetText(_LanguageID);
    }
}

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class UGUIText_LanguegeText : LanguageText
{
    private UnityEngine.UI.Text _text;
    protected override void Awake()
    {
        base.Awake();
        // Awake runs before OnEnable, so _text is set before the first SyncText.
        _text = GetComponent<UnityEngine.UI.Text>();
    }

    protected override void SyncText()
    {
        _text.text = GetLanguageText();
    }
}
