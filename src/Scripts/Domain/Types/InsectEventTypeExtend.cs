/*
 * Supplies the labels, button sets and result texts for each insect event type. ENEMY and DISASTER
 * are the choice events: Is3ForwardButtonType is true for them, their button and detail lists each
 * hold three entries matched by index, and the choice texts take a 1-based choice that lines up
 * with those lists. STARVATION, LIFESPAN and TOUCHLIIMIT use a single forward button and produce
 * empty choice texts.
 */
using System.Collections.Generic;
using System;

public static class InsectEventTypeExtend {
    public static int GetTypeId(this InsectEventType.TYPE type) {
        return (int)type;
    }

    /// <summary>
    /// True for all five declared types and false only for numbers cast from undeclared ids, so it
    /// acts as a validity check on a cast TYPE.
    /// </summary>
    public static bool CanShowEvent(this InsectEventType.TYPE type) {
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return true;
        case InsectEventType.TYPE.DISASTER:
            return true;
        case InsectEventType.TYPE.STARVATION:
            return true;
        case InsectEventType.TYPE.LIFESPAN:
            return true;
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return true;
        default:
            return false;
        };
    }

    public static string GetAppearTitleText(this InsectEventType.TYPE type) {
        // ENEMY and DISASTER each get their own heading, while the other three share one.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return "天敵出現!!";
        case InsectEventType.TYPE.DISASTER:
            return "災害発生!!";
        case InsectEventType.TYPE.STARVATION:
            return "異常アリ!!";
        case InsectEventType.TYPE.LIFESPAN:
            return "異常アリ!!";
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return "異常アリ!!";
        default:
            return String.Empty;
        };
    }

    // 3択ボタンなのかどうか
    public static bool Is3ForwardButtonType(this InsectEventType.TYPE type) {
        // Agrees with Get3ForwardButtonText: it is true for exactly the two types whose list has
        // three labels, and false for the rest and for undeclared values.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return true;
        case InsectEventType.TYPE.DISASTER:
            return true;
        case InsectEventType.TYPE.STARVATION:
            return false;
        case InsectEventType.TYPE.LIFESPAN:
            return false;
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return false;
        default:
            return false;
        };
    }

    // 通常ボタン
    public static string GetForwardButtonText(this InsectEventType.TYPE type) {
        // Gives the label for the single forward button. ENEMY and DISASTER also have one here,
        // equal to an entry in their three-choice lists, while the other three types share one
        // label.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return "逃げる!";
        case InsectEventType.TYPE.DISASTER:
            return "隠れる!";
        case InsectEventType.TYPE.STARVATION:
            return "進む";
        case InsectEventType.TYPE.LIFESPAN:
            return "進む";
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return "進む";
        default:
            return String.Empty;
        };
    }

    // 3択ボタン
    public static List<string> Get3ForwardButtonText(this InsectEventType.TYPE type) {
        // Always returns a new list, which is empty for the non-choice types and undeclared
        // values. ENEMY and DISASTER share their first and third labels and differ only in the
        // second.
        List<string> ret = new List<string>();
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            ret.Add("逃げる!");
            ret.Add("戦う!");
            ret.Add("ワン吉にヘルプ");
            break;
        case InsectEventType.TYPE.DISASTER:
            ret.Add("逃げる!");
            ret.Add("隠れる!");
            ret.Add("ワン吉にヘルプ");
            break;
        case InsectEventType.TYPE.STARVATION:
            break;
        case InsectEventType.TYPE.LIFESPAN:
            break;
        case InsectEventType.TYPE.TOUCHLIIMIT:
            break;
        default:
            break;
        };
        return ret;
    }

    // 3択ボタンの詳細説明
    public static List<string> Get3ForwardButtonDetailText(this InsectEventType.TYPE type) {
        // Entries line up by index with Get3ForwardButtonText; for example, index 2 describes the
        // third choice, the help choice.
        List<string> ret = new List<string>();
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            ret.Add("不意をつければ\n生存率up");
            ret.Add("相手がひるめば\n生存率大up");
            // {0} is a composite-format placeholder for the number of hearts lost; the caller has
            // to fill it, for example with string.Format, or the braces appear literally.
            ret.Add("確実に生存率大up\nハートが{0}減る");
            break;
        case InsectEventType.TYPE.DISASTER:
            ret.Add("移動が間に合えば\n生存率up");
            ret.Add("隠れ場所が見つかれば生存率up大");
            ret.Add("確実に生存率大up\nハートが{0}減る");
            break;
        case InsectEventType.TYPE.STARVATION:
            break;
        case InsectEventType.TYPE.LIFESPAN:
            break;
        case InsectEventType.TYPE.TOUCHLIIMIT:
            break;
        default:
            break;
        };
        return ret;
    }

    // チャンス成功時のテキスト
    public static string GetEventChoiceSuccessText(this InsectEventType.TYPE type, int choice) {
        // choice is 1-based: 1, 2 and 3 match indices 0, 1 and 2 of the button lists, as the
        // wording of each pair shows, so ENEMY with choice 2 gives the line for the second label.
        // Any other choice, or a non-choice type, gives an empty string.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            switch (choice) {
            case 1:
                return "敵の不意をつくことに成功した！";
            case 2:
                return "こちらの勢いに、敵がひるんだ！";
            case 3:
                return "ワン吉が敵の注意をうまくそらした！";
            default:
                return String.Empty;
            };
        case InsectEventType.TYPE.DISASTER:
            switch (choice) {
            case 1:
                return "少し安全な場所への移動に成功した！";
            case 2:
                return "安全そうな隠れ場所を見つけることができた！";
            case 3:
                return "ワン吉が安全そうな隠れ場所を見つけてくれた！";
            default:
                return String.Empty;
            };
        case InsectEventType.TYPE.STARVATION:
            return String.Empty;
        case InsectEventType.TYPE.LIFESPAN:
            return String.Empty;
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return String.Empty;
        default:
            return String.Empty;
        };
    }

    // チャンス失敗時のテキスト
    public static string GetEventChoiceFailedText(this InsectEventType.TYPE type, int choice) {
        // The failure counterpart of GetEventChoiceSuccessText, with the same choice numbering and
        // the same empty results outside 1 to 3 or outside ENEMY and DISASTER.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            switch (choice) {
            case 1:
                return "敵の不意をつくことができなかった…";
            case 2:
                return "こちらの攻撃に、敵はまったくひるまなかった…";
            case 3:
                return "ワン吉は敵の注意をそらせなかった…";
            default:
                return String.Empty;
            };
        case InsectEventType.TYPE.DISASTER:
            switch (choice) {
            case 1:
                return "少し安全な場所への移動が間に合わなかった…";
            case 2:
                return "隠れ場所を見つけることができなかった…";
            case 3:
                return "ワン吉が安全そうな隠れ場所を見つけられなかった…";
            default:
                return String.Empty;
            };
        case InsectEventType.TYPE.STARVATION:
            return String.Empty;
        case InsectEventType.TYPE.LIFESPAN:
            return String.Empty;
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return String.Empty;
        default:
            return String.Empty;
        };
    }

    // 遷移後に天敵なり災害名を表示するかどうか
    public static bool IsShowEventName(this InsectEventType.TYPE type) {
        // True for the same two types that Is3ForwardButtonType accepts.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return true;
        case InsectEventType.TYPE.DISASTER:
            return true;
        case InsectEventType.TYPE.STARVATION:
            return false;
        case InsectEventType.TYPE.LIFESPAN:
            return false;
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return false;
        default:
            return false;
        };
    }

    // 失敗
    public static string GetFailedText(this InsectEventType.TYPE type) {
        // ENEMY and DISASTER share one failure label, while each of the other three names its own
        // cause of death.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return "失敗…";
        case InsectEventType.TYPE.DISASTER:
            return "失敗…";
        case InsectEventType.TYPE.STARVATION:
            return "餓死…";
        case InsectEventType.TYPE.LIFESPAN:
            return "寿命…";
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return "衰弱死…";
        default:
            return String.Empty;
        };
    }

    // 成功時のメッセージ
    public static string GetSuccessMessageText(this InsectEventType.TYPE type, string insectName) {
        // insectName comes before a line break, so each result has two lines. The non-choice types
        // return an empty string, and C# concatenation turns a null insectName into an empty
        // prefix.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return insectName + "\nは天敵の襲来を乗り切った！";
        case InsectEventType.TYPE.DISASTER:
            return insectName + "\nは災害を乗り越えた！";
        case InsectEventType.TYPE.STARVATION:
            return String.Empty;
        case InsectEventType.TYPE.LIFESPAN:
            return String.Empty;
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return String.Empty;
        default:
            return String.Empty;
        };
    }

    // 失敗時のメッセージ
    public static string GetFailedMessageText(this InsectEventType.TYPE type, string insectName) {
        // Uses the same death sentence for all five declared types, so only undeclared values give
        // an empty string.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return insectName + "\nは死んでしまった…";
        case InsectEventType.TYPE.DISASTER:
            return insectName + "\nは死んでしまった…";
        case InsectEventType.TYPE.STARVATION:
            return insectName + "\nは死んでしまった…";
        case InsectEventType.TYPE.LIFESPAN:
            return insectName + "\nは死んでしまった…";
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return insectName + "\nは死んでしまった…";
        default:
            return String.Empty;
        };
    }

    // 失敗時のヒントメッセージ
    public static string GetFailedHintMessageText(this InsectEventType.TYPE type) {
        // ENEMY and DISASTER share one hint. Like the tutorial text, the hints use \n\n breaks and
        // <strong1> markup.
        switch (type) {
        case InsectEventType.TYPE.ENEMY:
            return "天敵や災害は、虫の<strong1>ハート</strong1>を高めることで、乗り越えやすくなるよ！";
        case InsectEventType.TYPE.DISASTER:
            return "天敵や災害は、虫の<strong1>ハート</strong1>を高めることで、乗り越えやすくなるよ！";
        case InsectEventType.TYPE.STARVATION:
            return "虫はえさがないと生きていけない。\n\nえさぎれ状態のままにしないようにしよう！";
        case InsectEventType.TYPE.LIFESPAN:
            return "虫には必ず寿命が来る。\n\nなるべく楽しい時間を過ごさせてあげようね！";
        case InsectEventType.TYPE.TOUCHLIIMIT:
            return "虫のことをさわり過ぎると弱ってしまうよ。\n\n虫のことも考えて、育成してあげようね！";
        default:
            return String.Empty;
        };
    }
}
