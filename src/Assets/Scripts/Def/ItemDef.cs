/// <summary>
/// Item id constants; RELEASE_INSECT_TICKET is the only one defined.
/// </summary>
public static class ItemDef
{
	public static class ID
	{
		// 飼育キットチケット
		public const int RELEASE_INSECT_TICKET = 101;
	}
}
