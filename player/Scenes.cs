// The scene files' part: the persistent CommonObjects and the objects of each scene, with what
// the scenes hold beyond the scripts (the start button's label, what starts hidden, what holds what,
// the class a prefab carries).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scenes
    {
        /// <summary>The intro scene's name; nothing in the scripts names it.</summary>
        public const string Introduction = "Introduction";

        // What the scene and prefab files hold hidden until the scripts show it.
        static readonly HashSet<string> StartsHidden = new HashSet<string>
        {
            "fadeObject", "loadingIconObj", "loadingTextObj", "coliderObj", "bannerObj", "presentButton", "presentNoticeImage", "gameTreasure",
            "feedArrowImageGroupObj", "guideArrowImageGroupObj", "releaseGuideArrowImageGroupObj", "breedGuideArrowImageGroupObj",
            "setTabGuideArrowImageGroupObj", "shopTabGuideArrowImageGroupObj",
        };

        // What the scene and prefab files hold inside another object: child -> parent. Besides these,
        // a button's texts ("xxxButtonText", "xxxButtonDetailText") are held by the button "xxxButton".
        static readonly Dictionary<string, string> HeldInside = new Dictionary<string, string>
        {
            { "setListContentObj", "setListGroup" }, { "shopListContentObj", "shopListGroup" },
            { "forward1Button", "forwardButtonsGroupObj" }, { "forward2Button", "forwardButtonsGroupObj" }, { "forward3Button", "forwardButtonsGroupObj" },
            { "pointPriceText", "buyPointButton" }, { "purchasePriceText", "buyPurchaseButton" },
            { "releaseTicketPriceText", "releaseTicketButton" }, { "releasePurchasePriceText", "releasePurchaseButton" },
            { "emotionBalloonIconImage", "emotionBalloonImage" }, { "nameText", "nameBgImage" },
            { "effect1Image", "effectImageGroupObj" }, { "effect2Image", "effectImageGroupObj" }, { "effect3Image", "effectImageGroupObj" }, { "effect4Image", "effectImageGroupObj" },
        };

        // Prefabs whose root carries a class named otherwise: a giant mantis and a hornet (InsectEventEnemyTypeExtend).
        static readonly Dictionary<string, Type> PrefabClasses = new Dictionary<string, Type>
        {
            { "InsectImageOokamakiri", typeof(InsectImageKamakiri) }, { "InsectImageSuzumebachi", typeof(InsectImageBee) },
        };

        /// <summary>Set as EngineLoop.PrefabClass.</summary>
        public static Type PrefabClass(string prefabName)
        {
            Type type;
            return PrefabClasses.TryGetValue(prefabName, out type) ? type : null;
        }

        static string Holder(GameObject obj)
        {
            string holder;
            if (HeldInside.TryGetValue(obj.name, out holder)) { return holder; }
            int button = obj.name.IndexOf("Button", StringComparison.Ordinal);
            return button > 0 && obj.name.EndsWith("Text", StringComparison.Ordinal) ? obj.name.Substring(0, button + "Button".Length) : null;
        }

        /// <summary>Set as EngineLoop.Built: lays out what the files hold inside another object, and hides what starts hidden.</summary>
        public static void Lay(GameObject built)
        {
            List<GameObject> objects = EngineLoop.Descendants(built).ToList();
            foreach (GameObject obj in objects)
            {
                GameObject holder = objects.FirstOrDefault(o => o.name == Holder(obj));
                if (holder != null) { obj.transform.SetParent(holder.transform, false); }
            }
            foreach (GameObject obj in objects.Where(o => StartsHidden.Contains(o.name)))
            {
                obj.SetActive(false);
            }
        }

        public static void BuildCommonObjects()
        {
            GameObject root = EngineLoop.CreateSceneObject("CommonObjects", null, typeof(UnDestroyObject));
            foreach (Type type in new[] { typeof(SceneManager), typeof(SoundManager), typeof(GlobalGameData), typeof(GameDataManager),
                typeof(IAPManager), typeof(NetworkManager), typeof(CommonColider) })
            {
                EngineLoop.CreateSceneObject(type.Name, root.transform, type);
            }
            EngineLoop.Descendants(root).First(o => o.name == "fadeObject").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        }

        /// <summary>Builds the named scene; EngineLoop calls it on each scene load.</summary>
        public static void Build(string scene)
        {
            if (scene == GameDef.SCENE_NAME.Game.ToString())
            {
                EngineLoop.CreateSceneObject("GameRoot", null, typeof(GameRoot));
                return;
            }
            EngineLoop.CreateSceneObject("IntroductionRoot", null, typeof(IntroductionRoot));
            GameObject.Find("startButtonText").GetComponent<TextMeshProUGUI>().text = StringDef.GetString(StringDef.TextId.TEXT_START);
        }

        /// <summary>The first scene: the intro when no user token is saved, else "Game".</summary>
        public static string FirstScene()
        {
            return string.IsNullOrEmpty(UserPrefsManager.GetUserToken()) ? Introduction : GameDef.SCENE_NAME.Game.ToString();
        }
    }
}
