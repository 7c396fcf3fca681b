/*
 * Builds the ordered list of dialogue scenes for each function tutorial type.
 * GetTutorialStoryScenes creates a fresh list on every call and appends StorySceneModel objects
 * made by StoryUtil factory calls. Most are right-side teller scenes spoken by WANKICHI; the
 * dictionary tutorial also has two narration scenes. GetTypeId reverses
 * FunctionTutorialStoryType.GetType, turning the enum back into its stored number.
 */
using System.Collections.Generic;


// チュートリアル ストーリータイプ
public static class FunctionTutorialStoryTypeExtend {
    /// <summary>
    /// A plain cast, so the id is the declared value, such as 1010 for
    /// INSECT_EVENT_ENEMY_EXPLANATION, and a round trip through GetType(int) keeps the number
    /// unchanged.
    /// </summary>
    public static int GetTypeId(this FunctionTutorialStoryType.TYPE type) {
        return (int)type;
    }

    /// <summary>
    /// Each call returns a new list, so a caller can reorder or append without affecting later
    /// calls; the list order is the order in which the scenes are appended below.
    /// </summary>
    public static List<StorySceneModel> GetTutorialStoryScenes(this FunctionTutorialStoryType.TYPE type) {
        List<StorySceneModel> ret = new List<StorySceneModel>();
        // Each case appends a fixed sequence and breaks. The five insect cases add 4 scenes each,
        // DICTIONARY_EXPLANATION adds 6, FARM_BG_EXPLANATION adds 3, and the balloon and friend
        // cases add 2 each.
        switch (type) {
        case FunctionTutorialStoryType.TYPE.INSECT_EVENT_ENEMY_EXPLANATION:
            // The text is passed on unchanged. \n\n inserts a blank line, and <strong1> pairs wrap
            // key phrases as markup handed to the scene model, so any new opening tag needs its
            // closing tag.
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "ああ！大変！\n\n" +
                                                               "ファームの虫が<strong1>天敵</strong1>に狙われてるよ！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "もし回避に失敗したら<strong1>食べられちゃう</strong1>かも…！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "虫が生き残れるかどうかは、<strong1>虫のハートの強さ</strong1>にかかってる！\n\n" +
                                                               "ハートが大きいほど生き残りやすいんだ。"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "さあ、<strong1>虫が選択する行動を選ぼう</strong1>！\n\n" +
                                                               "それぞれ長所と短所があるから、よく確認して選んでね。"));
            break;
        // Uses the same four-scene layout as the enemy case; only the first two lines differ, and
        // the last two scenes repeat the enemy wording word for word.
        case FunctionTutorialStoryType.TYPE.INSECT_EVENT_DISASTER_EXPLANATION:
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "ああ！大変！\n\n" +
                                                               "<strong1>災害</strong1>が発生したよ！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "もし回避に失敗したら<strong1>死んじゃう</strong1>かも…！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "虫が生き残れるかどうかは、<strong1>虫のハートの強さ</strong1>にかかってる！\n\n" +
                                                               "ハートが大きいほど生き残りやすいんだ。"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "さあ、<strong1>虫が選択する行動を選ぼう</strong1>！\n\n" +
                                                               "それぞれ長所と短所があるから、よく確認して選んでね。"));
            break;
        // Shown after a death. The closing scene tells the player that hearts carry over to
        // insects of the same kind.
        case FunctionTutorialStoryType.TYPE.INSECT_DEAD_EXPLANATION:
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "ああ！虫が死んじゃった…"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "<strong1>成虫になるまで育つのはひとにぎり</strong1>だけ。\n\n" +
                                                               "自然界では、虫が生き残ることはとっても難しいんだ…"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "虫とのお別れは悲しいけど、虫から教わったことを<strong1>次に出会う虫に活かして大切にしてあげよう</strong1>。"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "<strong1>虫に宿ったハートは、同じ種類の虫になら引き継がれる</strong1>からね！\n\n" +
                                                               "これからも育成をがんばろう！"));
            break;
        // The level-up text points ahead to metamorphosis at maximum level, which the
        // INSECT_EVOLVE_EXPLANATION case then covers.
        case FunctionTutorialStoryType.TYPE.INSECT_LEVEL_UP_EXPLANATION:
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "おお、虫が成長して大きくなったよ！\n\n" +
                                                               "やったね！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "もしLvが最大になるまで成長することができれば、<strong1>虫が変態する</strong1>かも。"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "そうしたら、きっと<strong1>虫のことをもっと知ることができる</strong1>ね！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "がんばって、虫を大きく育てようー！"));
            break;
        // Describes the stage order larva, pupa, adult, which matches LARVA, PUPA and IMAGO in
        // InsectGrowthType; the third scene covers the larva-to-larva change that LARVA2
        // represents.
        case FunctionTutorialStoryType.TYPE.INSECT_EVOLVE_EXPLANATION:
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "おお、すごい！！\n\n" +
                                                               "虫の姿が変わったよ！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "虫は、<strong1>幼虫→さなぎ→成虫</strong1>という順に成長段階が変わっていくんだ。"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "中には、<strong1>同じ幼虫なのに大きく姿が変わるものもいる</strong1>。\n\n" +
                                                               "この場合、ホントは変態とは言わないんだ。"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "虫って本当に面白いよね！\n\n" +
                                                               "虫を成虫まで育てるのは一筋縄では行かないと思うけど、このままの調子でがんばろう！"));
            break;
        // The only case that mixes scene kinds. Its six scenes run teller, teller, narration,
        // narration, teller, teller.
        case FunctionTutorialStoryType.TYPE.DICTIONARY_EXPLANATION:
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "ここは「<strong1>虫図鑑</strong1>」！\n\n" +
                                                               "今まで育ててきた虫たちが登録されているんだ。"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "<strong1>育成する中で発見した虫たちの情報</strong1>が、ここにまとめられているんだよ！"));
            // A narration scene takes only the text and no teller type.
            ret.Add(StoryUtil.CreateNarrationStorySceneModel("図鑑を見てみると、まだまだ埋まってないページがたくさんある。"));
            ret.Add(StoryUtil.CreateNarrationStorySceneModel("君は、未知の虫たちがたくさんいると思うと、ワクワクしてきた。"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "リストをタッチすると、<strong1>さらに詳しい虫の情報</strong1>が見られるよ！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "成虫まで育てると<strong1>虫の説明や記事へのリンク</strong1>も見られるようになるから、ぜひ活用してね！"));
            break;
        // Three WANKICHI scenes explaining that backgrounds unlock as more insects are raised.
        case FunctionTutorialStoryType.TYPE.FARM_BG_EXPLANATION:
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "ここでは、<strong1>ファームの背景のもようがえ</strong1>ができるよ！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "背景の種類は、<strong1>育てた虫が増えることで解放されていく</strong1>よ！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "たくさん虫を育てて、ファームも自分好みに変えていこう！"));
            break;
        // A two-scene prompt that ends by asking the player to touch the insect; the friend case
        // below follows the same pattern.
        case FunctionTutorialStoryType.TYPE.INSECT_BALLOON_EXPLANATION:
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "あ！\n\n" +
                                                               "虫の様子がいつもと違うよ！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "虫から吹き出しが出てる時は何かアピールしたい時かも！\n\n" +
                                                               "<strong1>虫をタッチ</strong1>してみよう！"));
            break;
        case FunctionTutorialStoryType.TYPE.FRIEND_EXPLANATION:
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "あれ！\n\nどうやら<strong1>他の虫が遊びに来てる</strong1>みたい！"));
            ret.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI,
                                                               "<strong1>虫をタッチしてあいさつ</strong1>してみよう！"));
            break;
        // Any other value, including a number cast from an undeclared id, yields an empty list
        // rather than null, so a caller that iterates the result just shows nothing.
        default:
            break;
        }
        return ret;
    }
}
