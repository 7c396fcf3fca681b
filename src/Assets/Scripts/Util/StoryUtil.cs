/*
 * Builds StorySceneModel entries for story playback and resolves their sprites and message markup.
 * Each factory fills only what its kind needs: a talking teller on the right, a narration with no
 * image, or images given by resource path with any balloon type. ReplaceMessageTag swaps in the
 * user name and turns strong1 and strong2 tags into rich-text color tags.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryUtil
{
	// 吹き出しの種類
	const int BALOON_TYPE_TALK = 1;
	const int BALOON_TYPE_NARRATION = 2;

	// 強調表示の色
	const string STRONG1_COLOR = "#FF4008FF";
	const string STRONG2_COLOR = "#902000";

	public static StorySceneModel CreateRightTellerStorySceneModel(StoryTellerType.TYPE teller, string message)
	{
		StorySceneModel model = new StorySceneModel ();
		// The teller enum's numeric value is stored as the right image id.
		model.rightImageId = (int)teller;
		model.rightImageName = teller.GetName ();
		model.message = message;
		model.baloonType = BALOON_TYPE_TALK;
		return model;
	}

	public static StorySceneModel CreateNarrationStorySceneModel(string message)
	{
		StorySceneModel model = new StorySceneModel ();
		model.message = message;
		model.baloonType = BALOON_TYPE_NARRATION;
		return model;
	}

	/// <summary>
	/// 画像をリソースのパスで指定する(中央に表示)
	/// </summary>
	public static StorySceneModel CreateStorySceneModelWithPath(string centerImagePath, string centerImageName, string rightImagePath, string rightImageName, string message, int baloonType)
	{
		StorySceneModel model = new StorySceneModel ();
		model.centerImagePath = centerImagePath;
		model.centerImageName = centerImageName;
		model.rightImagePath = rightImagePath;
		model.rightImageName = rightImageName;
		model.message = message;
		model.baloonType = baloonType;
		return model;
	}

	public static Sprite GetTellerSprite(int tellerId)
	{
		return ResourceUtil.GetSprite ("Textures/Story/teller_" + tellerId);
	}

	public static Sprite GetTellerSpriteByPath(string path)
	{
		return ResourceUtil.GetSprite ("Textures/" + path);
	}

	public static Sprite GetBaloonSprite(int baloonType)
	{
		return ResourceUtil.GetSprite ("Textures/Story/baloon_" + baloonType);
	}

	/// <summary>
	/// メッセージ内のタグを置き換える
	/// </summary>
	public static string ReplaceMessageTag(string message, string userName)
	{
		// The name is substituted first, so a name containing "<strong1>" is also turned into a
		// color tag; "<strong1>Taro</strong1>" becomes "<color=#FF4008FF>Taro</color>".
		return message.Replace ("<USER_NAME>", userName)
			.Replace ("<strong1>", "<color=" + STRONG1_COLOR + ">").Replace ("</strong1>", "</color>")
			.Replace ("<strong2>", "<color=" + STRONG2_COLOR + ">").Replace ("</strong2>", "</color>");
	}

	public static string ToTalkStrong(string message)
	{
		// An empty user name removes any <USER_NAME> in the message.
		return ReplaceMessageTag ("<strong1>" + message + "</strong1>", string.Empty);
	}

	/// <summary>
	/// 引き継ぎ後のストーリー
	/// </summary>
	public static List<StorySceneModel> GetLoginStoryScenes()
	{
		List<StorySceneModel> scenes = new List<StorySceneModel> ();
		// The <USER_NAME> placeholder is left in the text for ReplaceMessageTag to fill at display
		// time.
		scenes.Add (CreateRightTellerStorySceneModel (StoryTellerType.TYPE.WANKICHI, "おかえり、<strong1><USER_NAME></strong1>！\n\nデータの引き継ぎができたよ！"));
		scenes.Add (CreateRightTellerStorySceneModel (StoryTellerType.TYPE.WANKICHI, "それじゃあ、ファームに戻って虫たちの研究を続けよう！"));
		return scenes;
	}
}
