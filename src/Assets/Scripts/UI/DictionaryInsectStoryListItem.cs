/*
 * Draws one row of the story list: an insect image, a title and a play button. Initialize draws
 * the growth stage's image at width 100 and styles the row by the story's isRelease flag. Released
 * stories show their title on white with the play button; locked ones show the unknown title, a
 * gray background, a black-tinted image and no button. OnClickPlayButton reports the row's story
 * model.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DictionaryInsectStoryListItem : MonoBehaviour
{
    private const float INSECT_IMAGE_WIDTH = 100f;
    [SerializeField] private Image bgImage;
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI unknownTitleText;
    [SerializeField] private GameObject insectImageObj;
    [SerializeField] private Button playButton;
    private InsectImage insectImage;
    private InsectGrowthModel insectGrowthModel;
    private DictionaryInsectStoryModel dictionaryInsectStoryModel;

    public Action<DictionaryInsectStoryModel> onPlayStory;

    public static DictionaryInsectStoryListItem CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<DictionaryInsectStoryListItem>("Prefabs/Game/Dictionary/DictionaryInsectStoryListItem", transform);
    }

    public void Initialize(InsectGrowthModel insectGrowthModel, DictionaryInsectStoryModel dictionaryInsectStoryModel)
    {
        this.insectGrowthModel = insectGrowthModel;
        this.dictionaryInsectStoryModel = dictionaryInsectStoryModel;

        insectImage = InsectUtil.CreateInsectImageFromInsectGrowthModel(this.insectGrowthModel, INSECT_IMAGE_WIDTH, new Vector2(0f, 0f), insectImageObj.transform);
        // Moves the image holder to the image's own x and to the vertical offset the image gives
        // for dictionary display.
        insectImageObj.transform.localPosition = new Vector2(insectImage.transform.localPosition.x, insectImage.GetDictionaryAdjustOffsetY());

        // Both titles are hidden first so that exactly one of them is visible after the branch
        // below.
        titleText.gameObject.SetActive(false);
        unknownTitleText.gameObject.SetActive(false);
        // A released story has a known title and can be played; a locked one has no title and no
        // play button.
        if (this.dictionaryInsectStoryModel.isRelease) {
            titleText.gameObject.SetActive(true);
            titleText.text = this.dictionaryInsectStoryModel.insectStory.title;
            bgImage.color = Color.white;
            insectImage.UpdateColor(Color.white);
            playButton.gameObject.SetActive(true);
        } else {
            unknownTitleText.gameObject.SetActive(true);
            bgImage.color = Color.gray;
            insectImage.UpdateColor(Color.black);
            playButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The play button is hidden for locked stories, so taps normally come only from released rows.
    /// </summary>
    public void OnClickPlayButton()
    {
        if (onPlayStory != null) {
            onPlayStory(this.dictionaryInsectStoryModel);
        }
    }
}
