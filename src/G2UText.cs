using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// A text showing one row of the localization table, between prepend and append; it is filled again when the
/// language changes.
/// </summary>
public class G2UText : WelrinorText
{
	public rowIds rowId;
	public bool autoSetText = true;
	public string prepend = string.Empty;
	public string append = string.Empty;

	protected new void Awake()
	{
		base.Awake();
		TextStrings.LanguageChanged += Refresh;
		Refresh();
	}

	protected void OnDestroy()
	{
		TextStrings.LanguageChanged -= Refresh;
	}

	public virtual void Refresh()
	{
		if (autoSetText)
			Set(prepend + TextStrings.Get(rowId) + append);
	}
}
