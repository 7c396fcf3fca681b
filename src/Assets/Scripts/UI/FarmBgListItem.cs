/*
 * Shows one farm background entry. The outline image is built from the type derived from the model
 * id. The entry then shows one of three states: locked with its unlock requirement, unlocked and
 * currently set, or unlocked with a change button. The change button passes the model on through
 * onChange.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

public class FarmBgListItem : MonoBehaviour {

	#region field
	
	[SerializeField]
	private GameObject outlineImageGroupObj;
	
	[SerializeField]
	private TextMeshProUGUI nameText;
	
	[SerializeField]
	private Image lockImage;
	
	[SerializeField]
	private Image descriptionBgImage;

	[SerializeField]
	private TextMeshProUGUI descriptionText;

	[SerializeField]
	private Image settingBgImage;

	[SerializeField]
	private Button changeButton;
	
	[SerializeField]
	private TextMeshProUGUI changeButtonTitleText;
	
	#endregion
	
	public GameFieldBgOutlineImage gameFieldBgOutlineImage;
	public FarmBgModel farmBgModel;
	public FarmBgType.TYPE farmBgType;
	public bool isRelease;
	public bool isSet;
	public Action<FarmBgModel> onChange;

	public static FarmBgListItem CreateObject(Transform transform) {
		return ObjectUtil.CreateObjectFromPath<FarmBgListItem>("Prefabs/Game/Farm/FarmBgListItem",
                                                               transform);
	}
	
	public void Initialize(FarmBgModel farmBgModel, bool isRelease, bool isSet) {
		this.farmBgModel = farmBgModel;
		this.isRelease = isRelease;
		this.isSet = isSet;
		
		// The model id selects the background type, which in turn decides the outline image that
		// is created.
		farmBgType = FarmBgType.GetType(this.farmBgModel.id);
		
		gameFieldBgOutlineImage = FarmBgTypeExtend.CreateGameFieldBgOutlineImage(
			farmBgType, outlineImageGroupObj.transform);

		gameFieldBgOutlineImage.SetIsRelease(this.isRelease);
		
		nameText.text = this.farmBgModel.name;
		
		// Hides every state element first, so each branch turns on only its own.
		lockImage.gameObject.SetActive(false);
		descriptionBgImage.gameObject.SetActive(false);
		settingBgImage.gameObject.SetActive(false);
		changeButton.gameObject.SetActive(false);
		
		// A locked entry never shows the setting marker or the change button, even when isSet is
		// true.
		if (this.isRelease) {
			if (this.isSet) {
				settingBgImage.gameObject.SetActive(true);
			} else {
				changeButton.gameObject.SetActive(true);
			}
		} else {
			lockImage.gameObject.SetActive(true);
			descriptionBgImage.gameObject.SetActive(true);
			// The requirement text is built from needNum; for example, needNum 10 puts 10 in the
			// message.
			descriptionText.text = string.Format("成虫を{0}種登録\nで解放", this.farmBgModel.needNum);
		}
	}
	
	#region on button

	/// <summary>
	/// Passes this entry's model to onChange, and skips the call when no callback is set.
	/// </summary>
	public void OnClickChangeButton() {
		if (onChange != null) {
			onChange(farmBgModel);
		}
	}
	
	#endregion
}
