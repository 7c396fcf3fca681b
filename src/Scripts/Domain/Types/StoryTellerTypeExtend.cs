/*
 * Extension lookups that give each storyteller TYPE its display name, portrait sprite, color and
 * the word the teller uses for itself. UNKNOWN_WANKICHI shares WANKICHI's sprite index and color
 * but has its own name text.
 */
using UnityEngine;

public static class StoryTellerTypeExtend
{
	public static int GetTypeId(this StoryTellerType.TYPE type)
	{
		return (int)type;
	}

	/// <summary>
	/// NONE yields null, while any value without a case falls back to the same text as
	/// UNKNOWN_WANKICHI.
	/// </summary>
	public static string GetName(this StoryTellerType.TYPE type)
	{
		switch (type) {
		case StoryTellerType.TYPE.NONE:
			return null;

        case StoryTellerType.TYPE.WANKICHI:
			return "ワン吉";

		case StoryTellerType.TYPE.RESIDENT1:
			return "ブー太";

		case StoryTellerType.TYPE.RESIDENT2:
			return "ケロりん";

		case StoryTellerType.TYPE.RESIDENT3:
			return "ピヨ子";

		case StoryTellerType.TYPE.UNKNOWN_WANKICHI:
			return "？？？";

		default:
			return "？？？";
		}
	}

	/// <summary>
	/// Sprite indices 1 to 4 go to WANKICHI and the three residents. NONE and unlisted values
	/// return null, so callers must handle a missing portrait.
	/// </summary>
	public static Sprite GetTellerSprite(this StoryTellerType.TYPE type)
	{
		switch (type) {
		case StoryTellerType.TYPE.NONE:
			return null;

		case StoryTellerType.TYPE.WANKICHI:
			return StoryUtil.GetTellerSprite(1); 

		case StoryTellerType.TYPE.RESIDENT1:
			return StoryUtil.GetTellerSprite(2); 

		case StoryTellerType.TYPE.RESIDENT2:
			return StoryUtil.GetTellerSprite(3); 

		case StoryTellerType.TYPE.RESIDENT3:
			return StoryUtil.GetTellerSprite(4);

		case StoryTellerType.TYPE.UNKNOWN_WANKICHI:
			return StoryUtil.GetTellerSprite(1); 

		default:
			return null;
		}
	}

	/// <summary>
	/// The three-argument Color sets alpha to 1. NONE has no case here, so like any unlisted value
	/// it gets WANKICHI's color.
	/// </summary>
	public static Color GetTellerColor(this StoryTellerType.TYPE type)
	{
		switch (type) {
		case StoryTellerType.TYPE.WANKICHI:
			return new Color(0.94F, 0.77F, 0.54F);

		case StoryTellerType.TYPE.RESIDENT1:
			return new Color(0.99F, 0.84F, 0.89F);

		case StoryTellerType.TYPE.RESIDENT2:
			return new Color(0.64F, 0.85F, 0.47F);

		case StoryTellerType.TYPE.RESIDENT3:
			return new Color(0.98F, 0.88F, 0.43F);

		case StoryTellerType.TYPE.UNKNOWN_WANKICHI:
			return new Color(0.94F, 0.77F, 0.54F);

		default:
			return new Color(0.94F, 0.77F, 0.54F);
		}
	}

	/// <summary>
	/// NONE returns null but an unlisted value returns an empty string, so a null check alone does
	/// not cover both cases.
	/// </summary>
	public static string GetCallOwnName(this StoryTellerType.TYPE type)
	{
		switch (type) {
		case StoryTellerType.TYPE.NONE:
			return null;

		case StoryTellerType.TYPE.WANKICHI:
			return "ぼく";

		case StoryTellerType.TYPE.RESIDENT1:
			return "ぼく";

		case StoryTellerType.TYPE.RESIDENT2:
			return "おれ";

		case StoryTellerType.TYPE.RESIDENT3:
			return "わたし";

		case StoryTellerType.TYPE.UNKNOWN_WANKICHI:
			return "ぼく";

		default:
			return string.Empty;
		}
	}
}
