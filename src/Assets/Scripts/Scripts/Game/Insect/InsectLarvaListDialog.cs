/*
 * Lists the insect larvae the player can breed or release, and guides tutorial players through
 * their first release and first breed. Initialize builds one row per growth model, marking a row
 * released when its insect id is in the released-id list. Half a second later it shows either a
 * tutorial step chosen by the saved tutorial status or a general description. Row buttons reach
 * the public callbacks through confirm dialogs for breeding and ticket release, or directly for
 * purchase. The owner reports results back through ReleaseInsectLarvaListItem and
 * UpdateProductInfo, which refresh every row's buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Common.Define;
using Common.Util;
using GameDef;
using GameDataAssociation.Model;
using DG.Tweening;
using UnityEngine.Purchasing;
using TMPro;

public class InsectLarvaListDialog : Dialog {

	[SerializeField]
	private GameObject contentObj = null;
	[SerializeField]
	private Button closeButton = null;

	private List<InsectGrowthModel> insectGrowthModels;
    private List<int> releaseInsectIds;

	/// <summary>
	/// Rows are kept in the same order as insectGrowthModels and are rebuilt by
	/// CreateInsectLarvaListItems.
	/// </summary>
	private List<InsectLarvaListItem> insectLarvaListItems = new List<InsectLarvaListItem>();

	public Action<InsectGrowthModel> onBreedInsect;
	public Action<InsectGrowthModel> onReleaseInsectTicket;
	/// <summary>
	/// Purchase release is passed to this callback directly, with no confirm dialog in this class.
	/// </summary>
	public Action<InsectGrowthModel> onReleaseInsectPurchase;
	public Action<int> onFinishTutorial;

	public static InsectLarvaListDialog CreateObject(Transform transform) {
		return ObjectUtil.CreateObjectFromPath<InsectLarvaListDialog>("Prefabs/Game/Insect/InsectLarvaListDialog", transform);
	}

	/// <summary>
	/// Neither list may be null, because CreateInsectLarvaListItems loops over both.
	/// </summary>
	public void Initialize(List<InsectGrowthModel> insectGrowthModels, List<int> releaseInsectIds) {
		this.insectGrowthModels = insectGrowthModels;
        this.releaseInsectIds = releaseInsectIds;

		CreateInsectLarvaListItems();

		// 0.5秒後にチュートリアルを表示する
		// チュートリアルが画面外からヌラ〜と出てくると怖いため
		CommonUIUtil.InvokeAction(this, delegate () {
			ShowTutorial();
		}, 0.5f);
	}

	/// <summary>
	/// During the tutorial, only the TEMP_REGISTER_FINISHED and FIRST_INSECT_RELEASED statuses show
	/// anything; other statuses leave the dialog untouched.
	/// </summary>
	private void ShowTutorial() {
        // チュートリアル未完了の時
        if (TutorialLogic.IsCompleteTutorial() == false) {
            // チュートリアル進行状況を取得する
            int tutorialStatus = UserPrefsManager.GetTutorialStatus();
            switch ((TutorialLogic.TUTORIAL_STATUS)tutorialStatus) {
                // 仮登録が終わった時
                case TutorialLogic.TUTORIAL_STATUS.TEMP_REGISTER_FINISHED: {
                    List<StorySceneModel> storySceneModels = TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.FIRST_LARVA_LIST);
                    CommonUIUtil.OpenStoryBaloonDialog(storySceneModels, transform, delegate () {
                        // Once the story closes, only the row for insect id 1 gets a guide arrow
                        // and an enabled ticket button; every other row's ticket button is
                        // disabled.
                        foreach (InsectLarvaListItem insectLarvaListItem in insectLarvaListItems) {
                            // 最初の虫
                            if (insectLarvaListItem.insectGrowthModel.insect.id == 1) {
                                insectLarvaListItem.ShowReleaseGuideArrow();
                                insectLarvaListItem.UpdateTicketButtonEnabled(true);
                            } else {
                                insectLarvaListItem.UpdateTicketButtonEnabled(false);
                            }
                        }
                    });
                    // The close button is disabled right away, before the story closes, and
                    // nothing in this class turns it back on.
                    closeButton.interactable = false;
                    break;
                }
                case TutorialLogic.TUTORIAL_STATUS.FIRST_INSECT_RELEASED: {
                    List<StorySceneModel> storySceneModels = TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.FIRST_BREED);
                    CommonUIUtil.OpenStoryBaloonDialog(storySceneModels, transform, delegate () {
                        foreach (InsectLarvaListItem insectLarvaListItem in insectLarvaListItems) {
                            // 最初の虫
                            if (insectLarvaListItem.insectGrowthModel.insect.id == 1) {
                                // At this step the breed arrow is shown, but the enabled state is
                                // still applied to the release ticket button.
                                insectLarvaListItem.ShowBreedGuideArrow();
                                insectLarvaListItem.UpdateTicketButtonEnabled(true);
                            } else {
                                insectLarvaListItem.UpdateTicketButtonEnabled(false);
                            }
                        }
                    });
                    closeButton.interactable = false;
                    break;
                }
                default:
                    break;
            }
        }
        // チュートリアルを完了している
        else {
            // 説明画面を開く
            CommonUIUtil.OpenStoryBaloonDialog(GetDescriptionStoryScenes(), transform, delegate () {
            });
        }
	}

    public List<InsectGrowthModel> GetInsectGrowthModels() {
        return insectGrowthModels;
    }

    /// <summary>
    /// Static so it needs no instance; it returns a new list holding one right-side WANKICHI scene.
    /// </summary>
    public static List<StorySceneModel> GetDescriptionStoryScenes() {
        List<StorySceneModel> storySceneModels = new List<StorySceneModel>();
        storySceneModels.Add(StoryUtil.CreateRightTellerStorySceneModel(StoryTellerType.TYPE.WANKICHI, "育てる虫を選ぼう！\n\n<strong1>虫を解放</strong1>して、新しい虫を育てることもできるよ！"));
        return storySceneModels;
    }

	// NOTE: 虫卵の情報作成
	private void CreateInsectLarvaListItems() {
		// Earlier rows are destroyed first so a rebuild does not leave old rows on screen.
		ObjectUtil.DestroyObjectList(insectLarvaListItems);

		RectTransform contentRectTransform = contentObj.GetComponent<RectTransform>();
		// The scroll content is moved back to y -600 on every rebuild.
		contentRectTransform.localPosition = new Vector3(0, -600, 0);

		foreach (InsectGrowthModel insectGrowthModel in insectGrowthModels) {
            bool isRelease = false;
            // Plain linear scan, so duplicate ids do no harm, and an empty id list leaves every
            // row unreleased.
            foreach (int releaseInsectId in releaseInsectIds) {
                if (insectGrowthModel.insect.id == releaseInsectId) {
                    isRelease = true;
                }
            }
            
			InsectLarvaListItem insectLarvaListItem = CreateInsectLarvaListItem(insectGrowthModel, isRelease);
			insectLarvaListItems.Add(insectLarvaListItem);
		}
	}

	private InsectLarvaListItem CreateInsectLarvaListItem(InsectGrowthModel insectGrowthModel, bool isRelease) {
		InsectLarvaListItem insectLarvaListItem = InsectLarvaListItem.CreateObject(contentObj.transform);
		insectLarvaListItem.Initialize(insectGrowthModel, isRelease);
		// Breeding and ticket release go through confirm dialogs before the public callbacks run.
		insectLarvaListItem.onBreed = delegate (InsectGrowthModel model) {
			ShowConfirmBreedDialog(model);
		};
		insectLarvaListItem.onReleaseTicket = delegate (InsectGrowthModel model) {
			ShowConfirmReleaseTicketDialog(model);
		};
		insectLarvaListItem.onReleasePurchase = delegate (InsectGrowthModel model) {
			if (onReleaseInsectPurchase != null) {
				onReleaseInsectPurchase(model);
			}
		};
		return insectLarvaListItem;
	}
    
	// NOTE: 虫を育てるボタンクリック時
	private void ShowConfirmBreedDialog(InsectGrowthModel insectGrowthModel) {
		// Cancelling the confirm dialog does nothing.
		string message = insectGrowthModel.insect.name + "\n\nを育てますか？";
		CommonUIUtil.OpenConfirmDialog(message, transform, delegate () {
			if (onBreedInsect != null) {
				onBreedInsect(insectGrowthModel);
			}
		}, delegate () {
			// ノータッチ
		});
	}
	
	// NOTE: 虫を解放ボタンクリック時
	private void ShowConfirmReleaseTicketDialog(InsectGrowthModel insectGrowthModel) {
		// The ticket item is looked up only to get its display name, and the message always shows
		// a quantity of 1.
		UserItemModel userItemModel = ItemUtil.GetUserItemModel(ItemDef.ID.RELEASE_INSECT_TICKET, Singleton<GlobalGameData>.I.userItems);

		string message = ItemUtil.GetItemNumString(userItemModel.item.name, 1) + "\n\nを使って虫を解放しますか？";
		CommonUIUtil.OpenConfirmDialog(message, transform, delegate () {
			if (onReleaseInsectTicket != null) {
				onReleaseInsectTicket(insectGrowthModel);
			}
		}, delegate () {
			// ノータッチ
		});
	}

	// NOTE: 昆虫の卵を解放する処理
	public void ReleaseInsectLarvaListItem(InsectGrowthModel targetInsectGrowthModel) {
		// Rows are matched by reference, so the caller must pass the same model object the row was
		// built from. Every other row refreshes its buttons because the ticket count may have
		// dropped, which swaps a ticket button for a purchase button.
		foreach (InsectLarvaListItem insectLarvaListItem in insectLarvaListItems) {
			if (insectLarvaListItem.insectGrowthModel == targetInsectGrowthModel) {
				insectLarvaListItem.UpdateDisplay(true);
			} else {
				insectLarvaListItem.UpdateButtonDisplay();
			}
		}

        // Repeats the FIRST_INSECT_RELEASED step from ShowTutorial, but only if the saved status
        // already holds that value when this runs.
        if (TutorialLogic.IsCompleteTutorial() == false) {
            // チュートリアル進行状況を取得する
            int tutorialStatus = UserPrefsManager.GetTutorialStatus();

            switch ((TutorialLogic.TUTORIAL_STATUS)tutorialStatus) {
                // 初めての虫を解放した時
                case TutorialLogic.TUTORIAL_STATUS.FIRST_INSECT_RELEASED: {
                    List<StorySceneModel> storySceneModels = TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.FIRST_BREED);
                    CommonUIUtil.OpenStoryBaloonDialog(storySceneModels, transform, delegate () {
                        foreach (InsectLarvaListItem insectLarvaListItem in insectLarvaListItems) {
                            // 最初の虫
                            if (insectLarvaListItem.insectGrowthModel.insect.id == 1) {
                                insectLarvaListItem.ShowBreedGuideArrow();
                                insectLarvaListItem.UpdateTicketButtonEnabled(true);
                            } else {
                                insectLarvaListItem.UpdateTicketButtonEnabled(false);
                            }
                        }
                    });
                    closeButton.interactable = false;
                    break;
                }
                default:
                    break;
            }
        }
	}

	public void OnClickCloseButton() {
		CloseDialog();
	}

	/// <summary>
	/// Refreshes every row's buttons, for example after in-app product data loads and prices become
	/// available.
	/// </summary>
	public void UpdateProductInfo() {
		foreach (InsectLarvaListItem insectLarvaListItem in insectLarvaListItems) {
			insectLarvaListItem.UpdateButtonDisplay();
		}
	}
}
