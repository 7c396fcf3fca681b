/*
 * One row of the larva list: it shows an insect either lit, with its name and type icon, or as a
 * black silhouette, plus exactly one action button. UpdateDisplay sets the released look, then
 * calls UpdateButtonDisplay, which chooses breed for a released insect, ticket release when at
 * least one ticket is held, and otherwise a paid release whose price and availability come from
 * the in-app product. Clicks only forward the row's growth model to callbacks set by the owning
 * dialog, and tutorial guide arrows are created on first use.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Util;
using System;
using Common.Define;
using GameDataAssociation.Model;
using UnityEngine.Purchasing;
using TMPro;

public class InsectLarvaListItem : MonoBehaviour {

    private const float INSECT_IMAGE_WIDTH = 120f;

	[SerializeField]
	private Image bgImage = null;
	[SerializeField]
	private Image insectTypeImage = null;
	[SerializeField]
	private TextMeshProUGUI insectNameText = null;
	[SerializeField]
	private TextMeshProUGUI unknownNameText = null;
	[SerializeField]
	private GameObject insectImageObj = null;
	[SerializeField]
	private Button breedButton = null;
	[SerializeField]
	private Button releaseTicketButton = null;
	[SerializeField]
	private TextMeshProUGUI releaseTicketPriceText = null;
	[SerializeField]
	private Button releasePurchaseButton = null;
	[SerializeField]
	private TextMeshProUGUI releasePurchasePriceText = null;
	[SerializeField]
	private GameObject releaseGuideArrowImageGroupObj = null;
	[SerializeField]
	private GameObject breedGuideArrowImageGroupObj = null;
    
    private InsectImage insectImage;
	private GuideArrowImage releaseGuideArrowImage;
	private GuideArrowImage breedGuideArrowImage;
	
	public InsectGrowthModel insectGrowthModel;
	public bool isRelease;

	public Action<InsectGrowthModel> onBreed;
	public Action<InsectGrowthModel> onReleaseTicket;
	public Action<InsectGrowthModel> onReleasePurchase;

	public static InsectLarvaListItem CreateObject(Transform transform) {
		return ObjectUtil.CreateObjectFromPath<InsectLarvaListItem>("Prefabs/Game/Insect/InsectLarvaListItem", transform);
	}

	public void Initialize(InsectGrowthModel insectGrowthModel, bool isRelease) {
		this.insectGrowthModel = insectGrowthModel;
		
		// The image is built 120 wide, and its container is raised by 10 plus the image's own
		// dictionary offset.
		this.insectImage = InsectUtil.CreateInsectImageFromInsectGrowthModel(this.insectGrowthModel, INSECT_IMAGE_WIDTH, new Vector2(0f, 0f), insectImageObj.transform);
		// 昆虫の切り抜き画像から図鑑の座標を取得
		// NOTE: 確認用図鑑の座標調整
		insectImageObj.transform.localPosition = new Vector2(0f, 10f + insectImage.GetDictionaryAdjustOffsetY());

		// NOTE: 虫の名前の設定
		insectNameText.text = this.insectGrowthModel.insect.name;
		// The ticket price label always reads 1.
		releaseTicketPriceText.text = 1.ToString();

		UpdateDisplay(isRelease);
	}

	// NOTE: 図鑑の虫のステータスを更新する
	public void UpdateDisplay(bool isRelease) {
		this.isRelease = isRelease;

		insectNameText.gameObject.SetActive(false);
		unknownNameText.gameObject.SetActive(false);
		insectTypeImage.gameObject.SetActive(false);
		if (this.isRelease) {
			insectTypeImage.gameObject.SetActive(true);
			insectNameText.gameObject.SetActive(true);

			// 昆虫のタイプのイメージをセット
			insectTypeImage.sprite = InsectUtil.GetInsectTypeSprite(insectGrowthModel.insect.insectType);
			// 昆虫の切り抜き画像の色を変える
			insectImage.UpdateColor(Color.white);
			// ライトアップ
			bgImage.color = Color.white;
		} else {
			unknownNameText.gameObject.SetActive(true);
            // 昆虫の切り抜き画像の色を変える
			insectImage.UpdateColor(Color.black);
			// 減光
			bgImage.color = new Color(0.6f, 0.6f, 0.6f);
		}

		UpdateButtonDisplay();
    }

	// NOTE: 主にUnityIAPの読み込みが終わったタイミングで行う
	public void UpdateButtonDisplay() {
		breedButton.gameObject.SetActive(false);
		releaseTicketButton.gameObject.SetActive(false);
		releasePurchaseButton.gameObject.SetActive(false);

		// ターゲットの昆虫が解放済みの時
		if (isRelease) {
			breedButton.gameObject.SetActive(true);
        }
        // ターゲットの昆虫が未解放の時
        else {
            // NOTE: チケットを所有しているかどうか
            int releaseTicketNum = ItemUtil.GetUserItemNum(ItemDef.ID.RELEASE_INSECT_TICKET, Singleton<GlobalGameData>.I.userItems);
            // NOTE: 虫の解放チケットを１個以上持っている時
            if (1 <= releaseTicketNum) {
                releaseTicketButton.gameObject.SetActive(true);
			} else {
				releasePurchaseButton.gameObject.SetActive(true);

				// If the product is found but the tutorial is not complete, the button shows its
				// price but cannot be clicked.
				Product product = IapLogic.GetProductFromId(IapProductType.TYPE.RELEASE_INSECT);
                // NOTE: IDの品がアプリで販売されている場合
                if (product != null) {
                    // チュートリアルを完了している場合
                    if (TutorialLogic.IsCompleteTutorial()) {
                        releasePurchaseButton.interactable = true;
                    }
                    // チュートリアルを完了していない場合
                    else {
                        releasePurchaseButton.interactable = false;
                    }
                    releasePurchasePriceText.text = product.metadata.localizedPriceString;
				}
                // NOTE: IDの品がアプリで販売されていない場合
                else {
					// 購入可能ではない
					releasePurchaseButton.interactable = false;
					// With no product available, the button stays unclickable and shows the
					// unknown-value text.
					releasePurchasePriceText.text = StringDef.GetString(StringDef.TextId.TEXT_VALUE_UNKNOWN);
                }
            }
		}
	}

	public void UpdateTicketButtonEnabled(bool enabled) {
		releaseTicketButton.interactable = enabled;
	}

	public void ShowReleaseGuideArrow() {
		// The arrow is created once and scaled to 0.6; later calls only reactivate its group.
		if (releaseGuideArrowImage == null) {
			releaseGuideArrowImage = CommonUIUtil.CreateGuideArrowImage(releaseGuideArrowImageGroupObj.transform);
			releaseGuideArrowImage.transform.localScale = new Vector2(0.6f, 0.6f);
		}
		releaseGuideArrowImageGroupObj.SetActive(true);
	}

	public void HideReleaseGuideArrow() {
		// Does nothing if the arrow was never shown.
		if (releaseGuideArrowImage != null) {
			releaseGuideArrowImageGroupObj.SetActive(false);
		}
	}

	public void ShowBreedGuideArrow() {
		if (breedGuideArrowImage == null) {
			breedGuideArrowImage = CommonUIUtil.CreateGuideArrowImage(breedGuideArrowImageGroupObj.transform);
			breedGuideArrowImage.transform.localScale = new Vector2(0.6f, 0.6f);
		}
		breedGuideArrowImageGroupObj.SetActive(true);
	}

	public void HideBreedGuideArrow() {
		if (breedGuideArrowImage != null) {
			breedGuideArrowImageGroupObj.SetActive(false);
		}
	}

	/// <summary>
	/// Clicks only forward this row's model; confirming the action is left to the owning dialog.
	/// </summary>
	public void OnClickBreedButton() {
		if (onBreed != null) {
			onBreed(insectGrowthModel);
		}
	}

	public void OnClickReleaseTicketButton() {
        if (onReleaseTicket != null) {
            onReleaseTicket(insectGrowthModel);
        }
    }

	public void OnClickReleasePurchaseButton() {
        if (onReleasePurchase != null) {
			onReleasePurchase(insectGrowthModel);
        }
    }
}
