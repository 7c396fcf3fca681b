/*
 * Dialog that announces a single reward: InitializeWithReward picks how to draw it and ShowReward
 * pops it open with a sound. Items and feed items get an item image view under itemImageObj, with
 * the plain icon hidden. Every other reward type shows the icon, using a sprite and colour looked
 * up from the type and model. The OK button runs onClickOk before closing.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

public class GetRewardDialog : Dialog {
	const float CAMERA_VIEW_WIDTH = 140f;
	const float CAMERA_PART_VIEW_WIDTH = 140f;
	const float ITEM_IMAGE_WIDTH = 140f;

	[SerializeField]
	GameObject cameraViewObj;
	[SerializeField]
	GameObject cameraPartViewObj;
	[SerializeField]
	GameObject itemImageObj;

	[SerializeField]
	Image rewardIconImage;
	[SerializeField]
	TextMeshProUGUI rewardNameText;

	ItemImageView itemImageView;
	RewardModel rewardModel;

	public Action onClickOk;

	public static GetRewardDialog CreateObject( Transform transform ) {
		return ObjectUtil.CreateObjectFromPath<GetRewardDialog> ( "Prefabs/Common/GetRewardDialog", transform );
	}

	public void InitializeWithReward( RewardModel rewardModel ) {
		this.rewardModel = rewardModel;

		RewardType.TYPE rewardType = RewardType.GetType ( this.rewardModel.type );

		switch (rewardType) {
		case RewardType.TYPE.ITEM:
			rewardIconImage.gameObject.SetActive (false);
			itemImageView = ItemUtil.CreateItemImageView (this.rewardModel.item, ITEM_IMAGE_WIDTH, itemImageObj.transform);
			break;
		case RewardType.TYPE.FEED_ITEM:
			rewardIconImage.gameObject.SetActive (false);
			itemImageView = ItemUtil.CreateFeedItemImageView (this.rewardModel.feedItem, ITEM_IMAGE_WIDTH, itemImageObj.transform);
			break;
		default:
			rewardIconImage.sprite = RewardTypeExtend.GetRewardSprite (rewardType, this.rewardModel);
			rewardIconImage.color = RewardTypeExtend.GetRewardColor (rewardType, this.rewardModel);
			break;
		}

		rewardNameText.text = this.rewardModel.nameWithUnit;
	}

	public void ShowReward() {
		// The background starts at zero scale and grows to full size over 0.3 seconds with an
		// overshooting ease, then calls OnOpenAnimationFinish on this object.
		dialogBgObj.transform.localScale = new Vector2 (0, 0);
		iTween.ScaleTo (dialogBgObj, iTween.Hash ("x", 1f, "y", 1f, 
			"time", 0.3f, 
			"easetype", iTween.EaseType.easeInOutBack,
			"oncomplete", "OnOpenAnimationFinish", "oncompletetarget", this.gameObject));
		// Delayed by the same 0.3 seconds so the sound plays as the pop-in ends.
		CommonUIUtil.InvokeAction (this, PlayOpenSE, 0.3f);
	}

	public void PlayOpenSE() {
		Singleton<SoundManager>.I.PlaySE (SoundManager.SE.get_reward);
	}

	void OpenContentDialog() {
		OpenDialog ();
	}

	public void OnClickOkButton() {
		if (onClickOk != null) {
			onClickOk ();
		}

		CloseDialog ();
	}
}
