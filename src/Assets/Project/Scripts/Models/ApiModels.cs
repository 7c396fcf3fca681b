/*
 * Wraps each server endpoint in its own model class and declares the plain data classes its
 * responses are built from. Every endpoint class works the same way: Request stores its arguments
 * in the reusable parameter object, then RequestCore hands the fixed URL, that object and the
 * current onFinishRequest delegate to the inherited RequestBase. Retry goes through the same
 * RequestCore, so it resends whatever the parameter object holds at that moment. The response
 * content classes nest the data models declared at the end of the file, such as users, farm
 * insects, growth stages and rewards.
 */
using System.Collections.Generic;

/// <summary>
/// Endpoint model for feeding. Request(7) sets parameter.feedItemId to 7 before sending, and a
/// later Retry sends 7 again because nothing clears the field between calls.
/// </summary>
[System.Serializable]
public class GamesSetFeedApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/games/setFeed";
    /// <summary>
    /// RequestCore reads this delegate when it calls RequestBase, and delegates are immutable
    /// values, so assign it before calling Request or Retry; assigning it afterwards does not
    /// change the callback for a call already made.
    /// </summary>
    public System.Action<GamesSetFeedApiModel> onFinishRequest;

    /// <summary>
    /// One Parameter instance lives for the life of the model. Each Request overwrites its fields,
    /// and Retry reads them unchanged.
    /// </summary>
    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int feedItemId;
    }

    /// <summary>
    /// Created at construction, so content starts non-null even before any request. Its nested
    /// reference fields start as null.
    /// </summary>
    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserModel user;
        public UserFarmStatusModel userFarmStatus;
        public UserFarmInsectModel userFarmInsect;
    }

    /// <summary>
    /// Stores the argument first and then sends it, so the stored value and the sent value match
    /// for this call and for any Retry that follows.
    /// </summary>
    public void Request(int feedItemId)
    {
        parameter.feedItemId = feedItemId;
        RequestCore();
    }

    /// <summary>
    /// Request and Retry both call this, so both send the same URL, the same parameter object and
    /// the delegate value at the time of the call.
    /// </summary>
    void RequestCore()
    {
        RequestBase<Parameter, GamesSetFeedApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    /// <summary>
    /// Resends with the last stored arguments. If Request was never called, the parameter fields
    /// still hold their defaults, 0 here, and that is what gets sent.
    /// </summary>
    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Login endpoint model. Both strings are stored together, so a Retry after Request("id1","pc1")
/// resends that exact pair. The two fields have the same names as the loginId and passcode that
/// UserLoginAccountModel carries back from the login-code endpoint.
/// </summary>
[System.Serializable]
public class GuestsLoginApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/guests/login";
    public System.Action<GuestsLoginApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public string loginId;
        public string passcode;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserModel user;
    }

    public void Request(string loginId, string passcode)
    {
        parameter.loginId = loginId;
        parameter.passcode = passcode;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, GuestsLoginApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Start endpoint model, taking only a user name. Its Response has no fields, so content holds no
/// data for the callback to read.
/// </summary>
[System.Serializable]
public class GuestsStartApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/guests/start";
    public System.Action<GuestsStartApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public string userName;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
    }

    public void Request(string userName)
    {
        parameter.userName = userName;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, GuestsStartApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Deposit-story endpoint model. Parameter has no fields, so Request and Retry send the same thing
/// and differ only in name.
/// </summary>
[System.Serializable]
public class InsectsDepositStoryApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/depositStory";
    public System.Action<InsectsDepositStoryApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        /// <summary>
        /// The response brings back the updated farm insect, the story with its ordered scenes, an
        /// isNew flag and a heart reward.
        /// </summary>
        public UserFarmInsectModel userFarmInsect;
        public InsectStoryModel insectStory;
        public List<StorySceneModel> insectStoryScenes;
				public bool isNew;
				public RewardModel addHeartReward;
    }

    public void Request()
    {
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsDepositStoryApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Event-execution endpoint model. choice is passed through without any range check here, so any
/// int value goes to the server as given.
/// </summary>
[System.Serializable]
public class InsectsExecuteEventApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/executeEvent";
    public System.Action<InsectsExecuteEventApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int choice;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        /// <summary>
        /// aliveRate is an int next to the separate alive flag, so the rate and the outcome are
        /// reported as two independent fields.
        /// </summary>
        public UserFarmInsectModel userFarmInsect;
        public bool isChoiceSuccess;
        public int aliveRate;
        public bool alive;
        public RewardModel addHeartReward;
    }

    public void Request(int choice)
    {
        parameter.choice = choice;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsExecuteEventApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Larva-list endpoint model with an empty parameter. The response pairs growth records with a
/// plain list of insect ids.
/// </summary>
[System.Serializable]
public class InsectsGetLarvaListApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/getLarvaList";
    public System.Action<InsectsGetLarvaListApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public List<InsectGrowthModel> insectGrowths;
        public List<int> releasedInsectIds;
    }

    public void Request()
    {
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsGetLarvaListApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Level-up endpoint model with an empty parameter.
/// </summary>
[System.Serializable]
public class InsectsLevelUpApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/levelUp";
    public System.Action<InsectsLevelUpApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        /// <summary>
        /// Two farm-insect fields come back together with isEvolve and isNew, so callers can read
        /// newUserFarmInsect next to userFarmInsect for the same call.
        /// </summary>
        public UserFarmInsectModel newUserFarmInsect;
        public UserFarmInsectModel userFarmInsect;
        public bool isEvolve;
        public bool isNew;
				public RewardModel addHeartReward;
    }

    public void Request()
    {
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsLevelUpApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Story-playback endpoint model. It takes a story id, and its response has the same story and
/// scene fields as the deposit-story response plus a growth record.
/// </summary>
[System.Serializable]
public class InsectsPlayStoryApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/playStory";
    public System.Action<InsectsPlayStoryApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int insectStoryId;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
				public InsectGrowthModel insectGrowth;
        public InsectStoryModel insectStory;
        public List<StorySceneModel> insectStoryScenes;
    }

    public void Request(int insectStoryId)
    {
        parameter.insectStoryId = insectStoryId;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsPlayStoryApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Present-collection endpoint model with an empty parameter. It returns the user, the farm insect
/// and the reward that was received.
/// </summary>
[System.Serializable]
public class InsectsReceivePresentApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/receivePresent";
    public System.Action<InsectsReceivePresentApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserModel user;
        public UserFarmInsectModel userFarmInsect;
        public RewardModel gotReward;
    }

    public void Request()
    {
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsReceivePresentApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Event-registration endpoint model. The typeId is stored and resent by Retry like the other
/// parameters.
/// </summary>
[System.Serializable]
public class InsectsRegisterEventApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/registerEvent";
    public System.Action<InsectsRegisterEventApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int typeId;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserFarmInsectModel userFarmInsect;
    }

    public void Request(int typeId)
    {
        parameter.typeId = typeId;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsRegisterEventApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Release endpoint model. It sends an insectId, and its response holds only the user item list.
/// </summary>
[System.Serializable]
public class InsectsReleaseApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/release";
    public System.Action<InsectsReleaseApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int insectId;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public List<UserItemModel> userItems;
    }

    public void Request(int insectId)
    {
        parameter.insectId = insectId;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsReleaseApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Breeding-start endpoint model. It sends an insectId and gets back one farm-insect record.
/// </summary>
[System.Serializable]
public class InsectsStartBreedApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/insects/startBreed";
    public System.Action<InsectsStartBreedApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int insectId;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserFarmInsectModel userFarmInsect;
    }

    public void Request(int insectId)
    {
        parameter.insectId = insectId;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, InsectsStartBreedApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Present-receipt endpoint model. It sends a present id, and its response carries the whole
/// present list next to the user and the reward received.
/// </summary>
[System.Serializable]
public class PresentsReceiveApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/presents/receive";
    public System.Action<PresentsReceiveApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int userPresentId;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserModel user;
        public List<UserPresentModel> userPresents;
        public RewardModel gotReward;
    }

    public void Request(int userPresentId)
    {
        parameter.userPresentId = userPresentId;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, PresentsReceiveApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Purchase endpoint model. Its response returns the purchased entry as targetShopFeedItem and also
/// the full shop list and owned feed items, so a caller can refresh both lists from one reply.
/// </summary>
[System.Serializable]
public class ShopsBuyApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/shops/buy";
    public System.Action<ShopsBuyApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int shopFeedItemId;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserModel user;
        public List<UserFeedItemModel> userFeedItems;
        public ShopFeedItemModel targetShopFeedItem;
        public List<ShopFeedItemModel> shopFeedItems;
    }

    public void Request(int shopFeedItemId)
    {
        parameter.shopFeedItemId = shopFeedItemId;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, ShopsBuyApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Shop-list endpoint model with an empty parameter. Its response has the same two list fields as
/// the purchase response, without the user or a target entry.
/// </summary>
[System.Serializable]
public class ShopsGetListApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/shops/getList";
    public System.Action<ShopsGetListApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public List<UserFeedItemModel> userFeedItems;
        public List<ShopFeedItemModel> shopFeedItems;
    }

    public void Request()
    {
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, ShopsGetListApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Login-code endpoint model with an empty parameter. The returned loginId and passcode have the
/// same names as the fields GuestsLoginApiModel.Request takes.
/// </summary>
[System.Serializable]
public class UsersGetLoginCodeApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/users/getLoginCode";
    public System.Action<UsersGetLoginCodeApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserLoginAccountModel userLoginAccount;
    }

    public void Request()
    {
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, UsersGetLoginCodeApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Function-tutorial endpoint model. It sends a functionId, and its Response is empty.
/// </summary>
[System.Serializable]
public class UsersUpdateFunctionTutorialStatusApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/users/updateFunctionTutorialStatus";
    public System.Action<UsersUpdateFunctionTutorialStatusApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int functionId;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
    }

    public void Request(int functionId)
    {
        parameter.functionId = functionId;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, UsersUpdateFunctionTutorialStatusApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Rename endpoint model. Unlike the start endpoint, which also sends a userName, its response
/// returns the user and a reward.
/// </summary>
[System.Serializable]
public class UsersUpdateNameApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/users/updateName";
    public System.Action<UsersUpdateNameApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public string userName;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
        public UserModel user;
        public RewardModel gotReward;
    }

    public void Request(string userName)
    {
        parameter.userName = userName;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, UsersUpdateNameApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Tutorial-status endpoint model. It sends one int status and gets an empty Response back.
/// </summary>
[System.Serializable]
public class UsersUpdateTutorialStatusApiModel : BaseApiModel
{
    [System.NonSerialized]
    const string REQUEST_URL = "json/mushiikusei/users/updateTutorialStatus";
    public System.Action<UsersUpdateTutorialStatusApiModel> onFinishRequest;

    public Parameter parameter = new Parameter();
    [System.Serializable]
    public class Parameter
    {
        public int status;
    }

    public Response content = new Response();
    [System.Serializable]
    public class Response
    {
    }

    public void Request(int status)
    {
        parameter.status = status;
        RequestCore();
    }

    void RequestCore()
    {
        RequestBase<Parameter, UsersUpdateTutorialStatusApiModel>(REQUEST_URL, parameter, onFinishRequest);
    }

    public override void Retry()
    {
        RequestCore();
    }
}
/// <summary>
/// Application settings data. It pairs a flag with a list of strings for review prompts and holds
/// several URL strings as plain text.
/// </summary>
[System.Serializable]
public class AppSettingsModel
{
    public string appName;
    public string appDescription;
    public bool isRequestAppReview;
    public List<string> appReviewStrings;
    public AdRateInfoModel adRateInfo;
    public string iosStoreUrl;
    public string androidStoreUrl;
    public string shareUrl;
    public string blogUrl;
}
/// <summary>
/// Aggregates one insect with its growth list and its story entries. Each story entry carries its
/// own isRelease flag, so release state is kept per story and not per insect.
/// </summary>
[System.Serializable]
public class DictionaryInsectModel
{
    public int maxGrowth;
    public int breedCount;
    public InsectModel insect;
    public List<InsectGrowthModel> insectGrowths;
    public List<DictionaryInsectStoryModel> insectStories;
}
[System.Serializable]
public class DictionaryInsectStoryModel
{
    public bool isRelease;
    public InsectStoryModel insectStory;
}
[System.Serializable]
public class FarmBgModel
{
    public int id;
    public string name;
    public int needNum;
}
[System.Serializable]
public class FeedItemModel
{
    public int id;
    public string name;
    public string description;
    public bool isComsumption;
    public int sizeIncreaseSpeed;
    public int effectTime;
}
/// <summary>
/// Has the same timing and level fields as UserFarmInsectModel but adds userName and isGreeted, and
/// it has no event field.
/// </summary>
[System.Serializable]
public class FriendUserFarmInsectModel
{
    public int id;
    public int level;
    public int heart;
    public long elapsedSeconds;
    public long feedStartTime;
    public long birthTime;
    public InsectGrowthModel insectGrowth;
    public string userName;
    public bool isGreeted;
}
[System.Serializable]
public class FunctionReleaseStatusModel
{
    public int functionId;
    public bool status;
}
/// <summary>
/// Holds only string fields, one per product slot, with single and multi variants for each of the
/// three feed items.
/// </summary>
[System.Serializable]
public class IapProductInfoModel
{
    public string releaseInsect;
    public string feedItem1Single;
    public string feedItem1Multi;
    public string feedItem2Single;
    public string feedItem2Multi;
    public string feedItem3Single;
    public string feedItem3Multi;
}
[System.Serializable]
public class InsectEventModel
{
    public int id;
    public string name;
    public int type;
    public int imageParams;
    public int aliveRate;
    public int useHeartForHelp;
}
/// <summary>
/// Each growth record embeds its InsectModel, so any response that carries growth records also
/// carries the insect data nested inside them.
/// </summary>
[System.Serializable]
public class InsectGrowthModel
{
    public int id;
    public int growth;
    public string className;
    public int minLength;
    public int maxLength;
    public int size;
    public int maxLevel;
    public int needTimeForLevelUp;
    public InsectModel insect;
}
[System.Serializable]
public class InsectModel
{
    public int id;
    public int insectType;
    public string name;
    public string description;
    public string link;
}
[System.Serializable]
public class InsectStoryModel
{
    public int id;
    public int insectGrowthId;
    public string title;
}
[System.Serializable]
public class ItemModel
{
    public int id;
    public string name;
    public string description;
    public int type;
    public string param;
}
/// <summary>
/// A reward has both an item field and a feedItem field alongside type, param and num. Either
/// reference may be null when the reply does not fill it.
/// </summary>
[System.Serializable]
public class RewardModel
{
    public string name;
    public string nameWithUnit;
    public string description;
    public int type;
    public int param;
    public int num;
    public ItemModel item;
    public FeedItemModel feedItem;
}
[System.Serializable]
public class ShopFeedItemModel
{
    public int id;
    public int num;
    public int purchaseType;
    public int price;
    public int level;
    public FeedItemModel feedItem;
}
/// <summary>
/// Describes one story scene with three image slots, left, right and center, each given by id, name
/// and path, plus a message and a baloonType.
/// </summary>
[System.Serializable]
public class StorySceneModel
{
    public int leftImageId;
    public string leftImageName;
    public string leftImagePath;
    public int rightImageId;
    public string rightImageName;
    public string rightImagePath;
    public int centerImageId;
    public string centerImageName;
    public string centerImagePath;
    public string message;
    public int baloonType;
}
/// <summary>
/// State of the user's farm insect. The time-related fields are long, so they hold values beyond
/// the int range; nested growth and event records come along with it.
/// </summary>
[System.Serializable]
public class UserFarmInsectModel
{
    public int level;
    public int heart;
    public bool usePerfectGuard;
    public long elapsedSeconds;
    public long feedStartTime;
    public long birthTime;
    public long lastEvolveTime;
    public long lastLevelupTime;
    public long nextPresentTime;
    public long nextStoryTime;
    public InsectGrowthModel insectGrowth;
    public InsectEventModel insectEvent;
}
/// <summary>
/// Farm status combines the active feed item, a long feedTime and the farm background.
/// </summary>
[System.Serializable]
public class UserFarmStatusModel
{
    public FeedItemModel feedItem;
    public long feedTime;
    public FarmBgModel farmBg;
}
[System.Serializable]
public class UserFeedItemModel
{
    public int num;
    public FeedItemModel feedItem;
}
[System.Serializable]
public class UserFunctionTutorialStatusModel
{
    public int functionId;
    public int status;
}
/// <summary>
/// limitDateString is kept as a string and is not parsed anywhere in this code.
/// </summary>
[System.Serializable]
public class UserLoginAccountModel
{
    public string loginId;
    public string passcode;
    public string limitDateString;
}
/// <summary>
/// User record returned by several endpoints above, such as setFeed, login, present receipt,
/// purchase and rename.
/// </summary>
[System.Serializable]
public class UserModel
{
    public int id;
    public string name;
    public int coin;
    public int tutorialStep;
    public int needExp;
    public bool isMaxLevel;
    public int level;
    public int exp;
    public bool canReceiveFeedItem;
    public long feedReceivedTimestamp;
}
/// <summary>
/// A present wraps a RewardModel together with its own id, count, message and a long created value.
/// </summary>
[System.Serializable]
public class UserPresentModel
{
    public RewardModel reward;
    public int id;
    public int num;
    public string message;
    public long created;
}
