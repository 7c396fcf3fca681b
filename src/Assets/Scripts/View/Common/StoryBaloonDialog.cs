/*
 * Plays a list of story scenes in a speech balloon, one per tap. Initialize shows the first scene
 * at once and starts the looping fade of the next arrow. Each OnClickNext shows the following
 * scene, and a tap after the last one runs onFinishedStory and closes the dialog. storyIndex holds
 * the next scene to show, and isFinishAnimation makes later taps do nothing once the story has
 * ended.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using TMPro;

public class StoryBaloonDialog : Dialog {
	[SerializeField]
	Image leftTellerImage;
	[SerializeField]
	Image rightTellerImage;
	[SerializeField]
	Image centerTellerImage;

	[SerializeField]
	Image baloonBgImage;
	[SerializeField]
	Image nameBgImage;

	[SerializeField]
	TextMeshProUGUI nameText;
	[SerializeField]
	TextMeshProUGUI messageText;
	[SerializeField]
	TextMeshProUGUI narrationMessageText;

	[SerializeField]
	Image nextArrowImage;
	[SerializeField]
	Image coliderImage;

	List<StorySceneModel> storyScenes = new List<StorySceneModel> ();
	int storyIndex = 0;
	bool isFinishAnimation = false;

	public Action onFinishedStory;

	public static StoryBaloonDialog CreateObject( Transform transform ) {
		return ObjectUtil.CreateObjectFromPath<StoryBaloonDialog> ( "Prefabs/Common/StoryBaloonDialog", transform );
	}

	/// <summary>
	/// An empty list finishes immediately: UpdateStoryScene runs the callback and CloseDialog
	/// before this method returns, which is before the CommonUIUtil openers call OpenDialog.
	/// </summary>
	public void Initialize( List<StorySceneModel> storyScenes ) {
		this.storyScenes = storyScenes;
		storyIndex = 0;
		isFinishAnimation = false;

		UpdateStoryScene ();
		StartArrowAnimation ();
	}

	public void InitializeForClearColider( List<StorySceneModel> storyScenes ) {
		// Near-transparent black (alpha 0.01) keeps the collider image present but practically
		// invisible.
		coliderImage.color = new Color (0f, 0f, 0f, 0.01f);
		Initialize (storyScenes);
	}

	void StartArrowAnimation() {
		nextArrowImage.SetAlpha (0f);

		// Alpha runs from 0 to 1 over 1.5 seconds and then restarts from 0. Each value is
		// delivered to OnUpdatedArrowAnimation on this object.
		iTween.ValueTo (nextArrowImage.gameObject,iTween.Hash("from", 0f, "to", 1f,
			"time", 1.5f, "loopType", "loop", "easetype", iTween.EaseType.linear,
			"onupdate", "OnUpdatedArrowAnimation", "onupdatetarget", this.gameObject));
	}

	void OnUpdatedArrowAnimation(float alpha) {
		nextArrowImage.SetAlpha (alpha);
	}

	void UpdateStoryScene() {
		if (isFinishAnimation) {
			return;
		}

		// Reached once past the last scene. Setting the flag stops further taps from firing the
		// callback again while the dialog closes.
		if (storyScenes.Count <= storyIndex) {
			if (onFinishedStory != null) {
				onFinishedStory ();
			}

			isFinishAnimation = true;
			CloseDialog ();
			return;
		}

		StorySceneModel storyScene = storyScenes [storyIndex];
		string message = StoryUtil.ReplaceMessageTag (storyScene.message, Singleton<GlobalGameData>.I.user.name);

		messageText.gameObject.SetActive(false);
		narrationMessageText.gameObject.SetActive(false);
		// baloonType 1 is a spoken line with the name plate and balloon sprite 1. Any other value
		// is narration without the name plate, using balloon sprite 2.
		if (storyScene.baloonType == 1) {
			messageText.gameObject.SetActive (true);
			messageText.text = message;
			nameBgImage.gameObject.SetActive (true);

			baloonBgImage.sprite = StoryUtil.GetBaloonSprite (1);
		} else {
			narrationMessageText.gameObject.SetActive (true);
			narrationMessageText.text = message;
			nameBgImage.gameObject.SetActive (false);

			baloonBgImage.sprite = StoryUtil.GetBaloonSprite (2);
		}

		SetTellerInfos (storyScene);

		storyIndex++;
	}

	/// <summary>
	/// All three teller slots are hidden first, then left, right and center are applied in that
	/// order. When several are present, the last one sets the name, plate colour and balloon
	/// direction. If none is present, those three keep the previous scene's values. A left teller
	/// mirrors the balloon horizontally.
	/// </summary>
	public void SetTellerInfos( StorySceneModel storyScene ) {
		leftTellerImage.gameObject.SetActive (false);
		rightTellerImage.gameObject.SetActive (false);
		centerTellerImage.gameObject.SetActive (false);

		if( IsExistTeller(storyScene.leftImageId, storyScene.leftImagePath) ) { 
			leftTellerImage.gameObject.SetActive (true);
			leftTellerImage.sprite = GetTellerSprite (storyScene.leftImageId, storyScene.leftImagePath);
			nameText.text = storyScene.leftImageName;
			nameBgImage.color = GetNameBgImageColor (storyScene.leftImageId);
			baloonBgImage.transform.localScale = new Vector3 (-1f, 1f, 1f);
		}

		if (IsExistTeller (storyScene.rightImageId, storyScene.rightImagePath)) { 
			rightTellerImage.gameObject.SetActive (true);
			rightTellerImage.sprite = GetTellerSprite (storyScene.rightImageId, storyScene.rightImagePath);
			nameText.text = storyScene.rightImageName;
			nameBgImage.color = GetNameBgImageColor (storyScene.rightImageId);
			baloonBgImage.transform.localScale = new Vector3 (1f, 1f, 1f);
		}

		if (IsExistTeller (storyScene.centerImageId, storyScene.centerImagePath)) { 
			centerTellerImage.gameObject.SetActive (true);
			centerTellerImage.sprite = GetTellerSprite (storyScene.centerImageId, storyScene.centerImagePath);
			nameText.text = storyScene.centerImageName;
			nameText.text = storyScene.centerImageName;
			nameBgImage.color = GetNameBgImageColor (storyScene.centerImageId);
			baloonBgImage.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Id 0 means a sprite loaded from imagePath; any other id is mapped to a teller type with its
	/// own sprite.
	/// </summary>
	public Sprite GetTellerSprite( int imageId, string imagePath ) {
		if (imageId == 0) {
			return StoryUtil.GetTellerSpriteByPath (imagePath);
		} else {
			StoryTellerType.TYPE tellerType = StoryTellerType.GetType (imageId);
			return StoryTellerTypeExtend.GetTellerSprite (tellerType);
		}
	}

	public Color GetNameBgImageColor(int imageId) {
		if (imageId == 0) {
			// Id 0 falls back to the WANKICHI colour.
			return StoryTellerTypeExtend.GetTellerColor (StoryTellerType.TYPE.WANKICHI);
		} else {
			StoryTellerType.TYPE tellerType = StoryTellerType.GetType (imageId);
			return StoryTellerTypeExtend.GetTellerColor (tellerType);
		}
	}

	/// <summary>
	/// A slot counts as filled when it has a nonzero id or a non-empty path.
	/// </summary>
	public bool IsExistTeller( int imageId, string imagePath ) {
		return (imageId != 0) || (!string.IsNullOrEmpty (imagePath));
	}

	public void OnClickNext() {
		UpdateStoryScene ();
	}
}
