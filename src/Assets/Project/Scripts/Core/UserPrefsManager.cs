/*
 * Caches several user settings from PlayerPrefs in static fields and writes changes back. Every
 * getter and setter first calls Initialize, which loads all values once per process; after that,
 * getters return the cached copies without reading PlayerPrefs. Each Save method writes the key,
 * calls PlayerPrefs.Save to flush it, then updates the cache, so the cache and storage agree once
 * the call returns.
 */
using UnityEngine;

public class UserPrefsManager
{
	/// <summary>
	/// Once true it stays true, so a value written to these keys by any path other than the Save
	/// methods here is not seen until the process restarts.
	/// </summary>
	private static bool isInitialize = false;

	private const string KEY_USER_TOKEN = "USER_UserToken";
	private const string KEY_USER_TUTORIAL_STATUS = "USER_TutorialStatus";
	private const string KEY_USER_NOTICE_VERSION = "USER_NoticeVersion";
	private const string KEY_USER_FIRST_BOOT = "USER_FirstBoot";
    private const string KEY_USER_BOOT_DATE = "USER_BootDate";

    private const string KEY_USER_REVIEW_REQUEST = "USER_ReviewRequest";
    private const string KEY_USER_SET_FEED = "USER_SetFeed";
    private const string KEY_USER_PURCHASE_SHOP_FEED_ITEM_ID = "USER_PurchaseShopFeedItemId";
    private const string KEY_USER_PURCHASE_RELEASE_INSECT_ID = "USER_PurchaseReleaseInsectId";


    private static string userToken;
	private static int tutorialStatus;
	private static int noticeVersion;
	private static int booted;
    private static string bootDate;

    private static int reviewRequest;
    private static int setFeed;
    private static int purchaseShopFeedItemId;
    private static int purchaseReleaseInsectId;

    /// <summary>
    /// Loads every key in one pass. Absent keys get defaults: an empty string for the token and
    /// boot date, -1 for the notice version and 0 for the rest, so a never-saved notice version
    /// differs from a saved 0.
    /// </summary>
    private static void Initialize()
	{
		if( isInitialize ) { return; }
		userToken = PlayerPrefs.GetString( KEY_USER_TOKEN, string.Empty );
		tutorialStatus = PlayerPrefs.GetInt( KEY_USER_TUTORIAL_STATUS, 0 );
		noticeVersion = PlayerPrefs.GetInt( KEY_USER_NOTICE_VERSION, -1 );
		booted = PlayerPrefs.GetInt( KEY_USER_FIRST_BOOT, 0 );
        bootDate = PlayerPrefs.GetString( KEY_USER_BOOT_DATE, string.Empty );
        reviewRequest = PlayerPrefs.GetInt( KEY_USER_REVIEW_REQUEST, 0 );
        setFeed = PlayerPrefs.GetInt( KEY_USER_SET_FEED, 0 );
        purchaseShopFeedItemId = PlayerPrefs.GetInt( KEY_USER_PURCHASE_SHOP_FEED_ITEM_ID, 0 );
        purchaseReleaseInsectId = PlayerPrefs.GetInt( KEY_USER_PURCHASE_RELEASE_INSECT_ID, 0 );
        isInitialize = true;
	}

	public static string GetUserToken()
	{
		Initialize();
		return userToken;
	}

	public static void SaveUserToken( string userToken )
	{
		Initialize();
		PlayerPrefs.SetString(KEY_USER_TOKEN, userToken );
		PlayerPrefs.Save();
		// The parameter shadows the static field, hence the class-qualified name on this
		// assignment.
		UserPrefsManager.userToken = userToken;
	}

	public static int GetTutorialStatus()
	{
		Initialize();
		return tutorialStatus;
	}

	public static void SaveTutorialStatus( int tutorialStatus )
	{
		// Sends the status to analytics first, on every call, even when it equals the value
		// already saved.
		AnalyticsUtil.SendTutorialStatus( tutorialStatus );
		Initialize();
		PlayerPrefs.SetInt(KEY_USER_TUTORIAL_STATUS, tutorialStatus );
		PlayerPrefs.Save();
		UserPrefsManager.tutorialStatus = tutorialStatus;
	}

	public static int GetNoticeVersion()
	{
		Initialize();
		return noticeVersion;
	}

	public static void SaveNoticeVersion( int noticeVersion )
	{
		Initialize();
		PlayerPrefs.SetInt(KEY_USER_NOTICE_VERSION, noticeVersion );
		PlayerPrefs.Save();
		UserPrefsManager.noticeVersion = noticeVersion;
	}

	public static int GetBooted()
	{
		Initialize();
		return booted;
	}

	public static void SaveBooted( int booted )
	{
		Initialize();
		// Any int is stored as given; nothing here limits it to 0 or 1.
		PlayerPrefs.SetInt(KEY_USER_FIRST_BOOT, booted );
		PlayerPrefs.Save();
		UserPrefsManager.booted = booted;
	}


    public static string GetBootDate()
    {
        Initialize();
        return bootDate;
    }

    public static void SaveBootDate( string bootDate )
    {
        Initialize();
        // The date is kept as an opaque string; nothing here parses or checks it, and GetBootDate
        // returns it exactly as saved.
        PlayerPrefs.SetString( KEY_USER_BOOT_DATE, bootDate );
        PlayerPrefs.Save();
        UserPrefsManager.bootDate = bootDate;
    }

    public static int GetReviewRequest()
    {
        Initialize();
        return reviewRequest;
    }

    public static void SaveReviewRequest( int reviewRequest )
    {
        Initialize();
        // Same write, flush, then cache order as the other setters; calling PlayerPrefs.Save here
        // means each setter call forces a write.
        PlayerPrefs.SetInt( KEY_USER_REVIEW_REQUEST, reviewRequest ); 
        PlayerPrefs.Save();
        UserPrefsManager.reviewRequest = reviewRequest;
    }
    public static int GetSetFeed()
    {
        Initialize();
        return setFeed;
    }

    public static void SaveSetFeed( int setFeed )
    {
        Initialize();
        PlayerPrefs.SetInt( KEY_USER_SET_FEED, setFeed );
        PlayerPrefs.Save();
        UserPrefsManager.setFeed = setFeed;
    }

    public static int GetPurchaseShopFeedItemId()
    {
        Initialize();
        return purchaseShopFeedItemId;
    }

    public static void SavePurchaseShopFeedItemId( int purchaseShopFeedItemId )
    {
        Initialize();
        // Both purchase ids default to 0 when never saved, so a caller cannot tell an unsaved id
        // from a stored 0.
        PlayerPrefs.SetInt( KEY_USER_PURCHASE_SHOP_FEED_ITEM_ID, purchaseShopFeedItemId );
        PlayerPrefs.Save();
        UserPrefsManager.purchaseShopFeedItemId = purchaseShopFeedItemId;
    }
    public static int GetPurchaseReleaseInsectId()
    {
        Initialize();
        return purchaseReleaseInsectId;
    }

    public static void SavePurchaseReleaseInsectId( int purchaseReleaseInsectId )
    {
        Initialize();
        PlayerPrefs.SetInt( KEY_USER_PURCHASE_RELEASE_INSECT_ID, purchaseReleaseInsectId );
        PlayerPrefs.Save();
        UserPrefsManager.purchaseReleaseInsectId = purchaseReleaseInsectId;
    }

}
