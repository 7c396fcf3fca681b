/*
 * Holds per-session farm, feed, insect and game-info models plus a header view, reached through
 * the Singleton base; the header methods switch that view's GameObject on and off.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataManager : Singleton<GameDataManager>
{
    public List<UserFeedItemModel> userFeedItemModels;
    public GamesAllInfoApiModel.Response gameAllResponse;
    public UserFarmStatusModel userFarmStatusModel;
    public UserFarmInsectModel userFarmInsectModel;
    public FriendUserFarmInsectModel friendUserFarmInsectModel;
    public InsectGrowthModel targetInsectGrowthModel;
    public UserHeaderInfo userHeaderInfo;
	public Rect feedMoveArea;
	public bool isClickLink;

    public GameDataManager()
    {
    }

    /// <summary>
    /// userHeaderInfo must be assigned first, because both header methods dereference it.
    /// </summary>
    public void ShowHeader()
    {
        userHeaderInfo.gameObject.SetActive(true);  
    }

    // 非表示
    public void HideHeader()
    {
        userHeaderInfo.gameObject.SetActive(false);  
    }
}
