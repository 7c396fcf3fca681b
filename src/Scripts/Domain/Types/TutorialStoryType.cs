/*
 * Defines the tutorial steps and, for each step, the ordered list of story scenes to play. Ids are
 * spaced by ten, with sub-steps at plus one, and GetType turns an id back into a TYPE with a plain
 * cast. GetTutorialStoryScenes builds a new list on every call from StoryUtil factories: narration
 * scenes, right-side teller scenes and a few scenes that take a resource path. Teller names and
 * the ticket item name are pulled from StoryTellerTypeExtend and StringDef at the time the list is
 * built.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TutorialStoryType {
	/// <summary>
	/// There is no range check: an id such as 99 casts to an undeclared TYPE, and
	/// GetTutorialStoryScenes then returns an empty list for it.
	/// </summary>
	public static TYPE GetType(int typeId) {
		return (TYPE)typeId;
	}

	/// <summary>
	/// These values are exactly what GetTypeId returns and GetType accepts, so renumbering a member
	/// changes which integer maps to that step.
	/// </summary>
	public enum TYPE {
		INTRODUCTION = 10,
		HOME_FIRST_LARVA_LIST = 20,
		FIRST_LARVA_LIST = 21,
		FIRST_BREED = 30,
		HOME_FIRST_FEED = 40,
        FIRST_SHOP = 50,
        FIRST_SHOP_DETAIL = 51,
		FINISH_FIRST_SHOP = 60,
		FINISH_FIRST_FEED = 70,
		FINISH_REGISTER_USER_NAME = 80
	}
}

/// <summary>
/// GetTypeId and GetType are inverse casts over the same integers.
/// </summary>
public static class TutorialStoryTypeExtend {
	public static int GetTypeId(this TutorialStoryType.TYPE type) {
		return (int)type;
	}

	/// <summary>
	/// Scenes appear in the order of the Add calls. Any TYPE with no case, including an undeclared
	/// cast value, returns an empty list rather than null.
	/// </summary>
	public static List<StorySceneModel> GetTutorialStoryScenes(this TutorialStoryType.TYPE type) {
		// A fresh list is built on each call, so a caller can modify it without affecting later
		// calls.
		List<StorySceneModel> scenes = new List<StorySceneModel>();

		switch (type) {
		// INTRODUCTION mixes narration scenes, which are given only text, with teller scenes
		// placed on the right.
		case TutorialStoryType.TYPE.INTRODUCTION:
			scenes.Add(StoryUtil.CreateNarrationStorySceneModel("虫が大好きな君。\n\n君は今日から、ある仕事を始めるためにここに来ていた。"));
			scenes.Add(StoryUtil.CreateNarrationStorySceneModel("それは、<strong2>虫たちを研究する仕事</strong2>。\n\n虫たちの研究をして、虫たちの環境を守るのだ。"));
			scenes.Add(StoryUtil.CreateNarrationStorySceneModel("ここでしばらく待っていると、ある人（？）が現れた———"));
			// UNKNOWN_WANKICHI speaks until the next teller line states the name. From the scene
			// after that, the same speaker is WANKICHI, so the shown name switches from
			// UNKNOWN_WANKICHI's GetName text to WANKICHI's.
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.UNKNOWN_WANKICHI, "やあ、はじめまして。"));
			scenes.Add(StoryUtil.CreateNarrationStorySceneModel("ちょっと変わった姿の人（？）だ。\n\n君も「はじめまして」とあいさつした。"));
			// The name is inserted through GetName, so this dialogue follows any change to
			// WANKICHI's name string.
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.UNKNOWN_WANKICHI, "僕の名前は<strong1>" + StoryTellerType.TYPE.WANKICHI.GetName() + "</strong1>。\n\n僕が君が今日からおこなう虫の調査をサポートするよ。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "つまり、<strong1>君のパートナー</strong1>ってこと！\n\nよろしくね！"));
			scenes.Add(StoryUtil.CreateNarrationStorySceneModel("君はにっこり笑って、「よろしく！」と言った。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "うん！\n\n君には、<strong1>虫たちを育てて虫たちのデータを集めてほしい</strong1>んだ。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "さっそく説明をするね。\n\nこっちに付いてきて！"));
			break;

		case TutorialStoryType.TYPE.HOME_FIRST_LARVA_LIST:
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "ここは<strong1>ファーム</strong1>！\n\nここで、虫たちを育てるんだ！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "実際に、育てる虫たちを見てみよう！"));
			break;

		case TutorialStoryType.TYPE.FIRST_LARVA_LIST:
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "ここで、<strong1>ぼくたちがこれから育てる幼虫を選ぶ</strong1>んだ。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "だけど、虫を育てるには「虫を飼育ための情報=<strong1>飼育キット</strong1>」が必要。\n\n基本的なことを知らないと、ちゃんと虫を育てることができないからね。"));
			// The ticket wording comes from StringDef when the list is built, so it matches the
			// text for TEXT_RELEASE_INSECT_TICKET used elsewhere.
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "飼育キットを手に入れるには、<strong1>" + StringDef.GetString(StringDef.TextId.TEXT_RELEASE_INSECT_TICKET) + "</strong1>というアイテムか、<strong1>ストアでの購入</strong1>が必要なんだ。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "今回はぼくがチケットを用意しておいたよ！\n\nこれを使って<strong1>育てる虫の解放</strong1>をしてみよう！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "矢印の<strong1>解放ボタン</strong1>を押して、虫の解放をしてみて！"));
			break;

		case TutorialStoryType.TYPE.FIRST_BREED:
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "やったね！<strong1>虫が育てられるようになった</strong1>よ！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "じゃあ矢印の<strong1>育てるボタン</strong1>を押して、虫の育成を始めよう！"));
			break;

		case TutorialStoryType.TYPE.HOME_FIRST_FEED:
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "見て見て！\n\nファームに虫がいるよ！\nあの子がぼくたちが育てる虫だね！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "君には、あの子を育てながら、<strong1>成長していく様子をよく観察</strong1>してほしいんだ。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "虫を観察することで発見できることは、たくさんあるからね！"));
			scenes.Add(StoryUtil.CreateNarrationStorySceneModel("君はしっかりと「わかった！」と言った。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "虫が成長する上で、一番大切なのが「<strong1>えさ</strong1>」！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "今はえさがセットされてなくて、<strong1>えさぎれ</strong1>になっちゃってるよ。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "<strong1>えさをセットしないと、虫は成長しない</strong1>んだ。\n\nというわけで、さっそくえさをあげてみよう！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "<strong1>えさやりボタン</strong1>を押してみよう！"));
			break;

        // FIRST_SHOP and FIRST_SHOP_DETAIL (50 and 51) are consecutive sub-steps, like
        // HOME_FIRST_LARVA_LIST and FIRST_LARVA_LIST (20 and 21).
        case TutorialStoryType.TYPE.FIRST_SHOP:
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "ここでは、えさをセットすることができるんだ。"));
			// Uses the path-based factory with Feed/101 and passes the teller's name as a string
			// from GetName rather than as a TYPE. The two null arguments and the trailing 1 go to
			// StoryUtil as they stand.
			scenes.Add(StoryUtil.CreateStorySceneModelWithPath("Feed/101", StoryTellerType.TYPE.WANKICHI.GetName(), null, null, "そしてこれが、もっとも基本的なえさの「<strong1>昆虫ゼリー</strong1>」！", 1));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "昆虫ゼリーはたくさんあるから、<strong1>何回使ってもなくならない</strong1>よ！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "そのほかにもえさがあって、それは<strong1>ショップ</strong1>で買うことができるんだ。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "実際に<strong1>ショップ</strong1>に行ってみようか。"));
			break;

        case TutorialStoryType.TYPE.FIRST_SHOP_DETAIL:
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "ショップでは、いろんなえさを買うことができるんだ！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "ちなみにえさを買うには、<strong1>コイン</strong1>が必要。\n\nえさを1つ買う分のコインは持ってるね。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "実際に1つ購入してみよう！"));
			break;

		case TutorialStoryType.TYPE.FINISH_FIRST_SHOP:
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "新しいえさをゲットできたよ！\n\nさっそくこのえさをセットしてみよう！"));
			break;

		// This step ends on the teller's question, and the next step, FINISH_REGISTER_USER_NAME,
		// is the only one that uses the USER_NAME token.
		case TutorialStoryType.TYPE.FINISH_FIRST_FEED:
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "バッチリえさがセットできたね！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "えさは時間が経つにつれて減っていくから、定期的に補充して<strong1>えさぎれ</strong1>にならないように注意しよう！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "えさをセットしておくと、虫は<strong1>時間の経過とともに少しずつ大きくなっていく</strong1>よ！"));
			// Uses the same path-based factory as FIRST_SHOP, here with Story/ic_size_gage.
			scenes.Add(StoryUtil.CreateStorySceneModelWithPath("Story/ic_size_gage", StoryTellerType.TYPE.WANKICHI.GetName(), null, null, "<strong1>ファームの左上にある水色のゲージ</strong1>が虫の成長度をあらわしているよ！\n\nこれが満タンになると、虫のレベルアップができるよ！", 1));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "そして虫が十分に成長すると、姿が変わる「<strong1>変態（へんたい）</strong1>」をするんだ！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "きっと、育てている虫も変態するはずだよ！\n\n虫たちがどんな姿に変わっていくか、とっても楽しみだね！！"));
			scenes.Add(StoryUtil.CreateNarrationStorySceneModel("君はとってもワクワクしてきた！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "ああ！！\n\nそういえば大切なことを聞き忘れてた！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "君の名前は？"));
			break;

		case TutorialStoryType.TYPE.FINISH_REGISTER_USER_NAME:
			// The USER_NAME token stays literally in the text; this method does not substitute it.
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "<USER_NAME>、っていうんだね！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "まだ出会って間もないけど、<USER_NAME>の虫を好きな気持ちがすごく伝わってきたよ。"));
			// This line combines the token with the StringDef ticket name.
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "君ならきっと虫を大切に育ててくれる。\n\nだから、ぼくが1枚だけ持ってた<strong1>" + StringDef.GetString(StringDef.TextId.TEXT_RELEASE_INSECT_TICKET) + "</strong1>、<USER_NAME>に渡すよ。"));
			scenes.Add(StoryUtil.CreateNarrationStorySceneModel("君は「ありがとう…！」とワン吉にお礼を言った。"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "これから虫を育てていくと、色々なことが起こると思うけど、できる限りぼくがサポートするからね！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "あと、<strong1>虫図鑑を見る</strong1>のと、<strong1>ファームの背景変更</strong1>ができるようにしておいたから、あとで行ってみてね！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "今まで説明したことで忘れちゃったことがあったら、<strong1>ヘルプ</strong1>からも確認できるからね！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "<strong1>1〜2時間くらいしたら、ファームを見にきてみて</strong1>！\n\nきっと虫の様子が変化しているはずだよ！"));
			scenes.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "<USER_NAME>、これからもよろしくね！"));
			break;

		default:
			break;
		}

		return scenes;
	}
}
