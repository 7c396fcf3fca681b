/// <summary>
/// Extension so that textId.GetString() forwards to StringDef.GetString(textId).
/// </summary>
public static class TextIdExtend
{
	public static string GetString(this StringDef.TextId textId)
	{
		return StringDef.GetString (textId);
	}
}
