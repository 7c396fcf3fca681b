/*
 * One row of the present list. Initialize fills the icon, tint, name-with-count and message from
 * the present's reward. The receive button passes that same model back through
 * onClickReceiveButton.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PresentListItem : MonoBehaviour
{
    [SerializeField]
    private Image itemIconImage;

    [SerializeField]
    private TextMeshProUGUI itemNameText;

    [SerializeField]
    private TextMeshProUGUI messageText;

    private UserPresentModel userPresentModel;

    public Action<UserPresentModel> onClickReceiveButton;

    public static PresentListItem CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<PresentListItem>("Prefabs/Game/Present/PresentListItem", transform);
    }

    public void Initialize(UserPresentModel userPresentModel)
    {
        this.userPresentModel = userPresentModel;
        RewardType.TYPE type = RewardType.GetType(this.userPresentModel.reward.type);
        itemIconImage.sprite = type.GetRewardSprite(this.userPresentModel.reward);
        itemIconImage.color = type.GetRewardColor(this.userPresentModel.reward);
        // The name and count are joined by ItemUtil with "x" as the separator.
        itemNameText.text = ItemUtil.GetItemNumString(userPresentModel.reward.name, userPresentModel.num, "x");
        messageText.text = userPresentModel.message;
    }

    /// <summary>
    /// When no handler is assigned, the tap does nothing.
    /// </summary>
    public void OnClickReceiveButton()
    {
        if (onClickReceiveButton != null)
        {
            onClickReceiveButton(userPresentModel);
        }
    }
}
