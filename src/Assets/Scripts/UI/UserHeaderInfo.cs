/*
 * Shows the global user's name, coin count and the count of item 101 from GlobalGameData. AddCoin
 * displays a rising "+n" label, plays a sound and holds the post-reward user model. When the rise
 * ends, the label stays 0.5 seconds, then it is hidden, the global user is replaced, the header is
 * refreshed and onFinishAddCoin fires.
 */
using UnityEngine;
using TMPro;

public class UserHeaderInfo : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI userNameText;

	[SerializeField]
	private TextMeshProUGUI coinText;

	[SerializeField]
	private TextMeshProUGUI addCoinText;

	[SerializeField]
	private TextMeshProUGUI ticketNumText;

	private UserModel afterUserModel;

	public System.Action onFinishAddCoin;

	public void Initialize()
	{
		addCoinText.gameObject.SetActive (false);
	}

	public void UpdateHeaderInfo()
	{
		userNameText.text = Singleton<GlobalGameData>.I.user.name;
		coinText.text = Singleton<GlobalGameData>.I.user.coin.ToString();

		int num = ItemUtil.GetUserItemNum (101, Singleton<GlobalGameData>.I.userItems);
		ticketNumText.text = num.ToString();
	}

	public void AddCoin(int addCoin, UserModel afterUserModel)
	{
		// With zero or negative coins nothing animates, afterUserModel is not stored and
		// onFinishAddCoin never fires.
		if (addCoin <= 0) {
			return;
		}
		addCoinText.text = "+" + addCoin;
		this.afterUserModel = afterUserModel;

		// OnFinishAddCoinAnimation is reached only through iTween's oncomplete message sent by
		// name, so it must stay public and keep its name.
		AnimationUtil.StartMoveUpAnimation (addCoinText.gameObject, 30f, 0f, gameObject, "OnFinishAddCoinAnimation");

		Singleton<SoundManager>.I.PlaySE (SoundManager.SE.get_item);
	}

	public void OnFinishAddCoinAnimation()
	{
		CommonUIUtil.InvokeAction (this, FinishAddCoin, 0.5f);
	}

	public void FinishAddCoin()
	{
		addCoinText.gameObject.SetActive (false);
		Singleton<GlobalGameData>.I.user = afterUserModel;
		UpdateHeaderInfo ();

		if (onFinishAddCoin != null) {
			onFinishAddCoin ();
		}
	}
}
