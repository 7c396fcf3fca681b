/*
 * Lists an insect's stories as items under a content object, one item per entry of the model's
 * insectStories. Initialize stores the model and rebuilds the list, destroying items from any
 * earlier call first. Each story is paired with the growth stage whose id equals the story's
 * insectGrowthId. A play request from any item is forwarded through the dialog's own onPlayStory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DictionaryInsectStoryListDialog : Dialog
{
    [SerializeField] private GameObject contentObj;

    private List<DictionaryInsectStoryListItem> dictionaryInsectStoryListItems = new List<DictionaryInsectStoryListItem>();
    private DictionaryInsectModel dictionaryInsectModel;

    public Action<DictionaryInsectStoryModel> onPlayStory;

    public static DictionaryInsectStoryListDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<DictionaryInsectStoryListDialog>("Prefabs/Game/Dictionary/DictionaryInsectStoryListDialog", transform);
    }

    /// <summary>
    /// This can be called again with another model; the old items are destroyed before the new ones
    /// are built, so rows never pile up.
    /// </summary>
    public void Initialize(DictionaryInsectModel dictionaryInsectModel)
    {
        this.dictionaryInsectModel = dictionaryInsectModel;
        CreateDictionaryInsectStoryListItems();
    }

    private void CreateDictionaryInsectStoryListItems()
    {
        ObjectUtil.DestroyObjectList<DictionaryInsectStoryListItem>(dictionaryInsectStoryListItems);

        RectTransform rect = contentObj.GetComponent<RectTransform>();
        // The content is moved back to the same fixed position before filling, 600 units below its
        // parent's origin, so every rebuild starts from the same place.
        float offsetY = 600f;
        rect.localPosition = new Vector3(0.0f, -offsetY, 0.0f);
        foreach (DictionaryInsectStoryModel dictionaryInsectStoryModel in this.dictionaryInsectModel.insectStories) {
            // ストーリーの元になる昆虫モデルを取得する
            InsectGrowthModel tmpInsectGrowthModel = null;
            // This is a linear search where the first matching growth wins; if none matches, the
            // item is given a null growth model.
            foreach (InsectGrowthModel insectGrowthModel in this.dictionaryInsectModel.insectGrowths) {
                if (dictionaryInsectStoryModel.insectStory.insectGrowthId == insectGrowthModel.id) {
                    tmpInsectGrowthModel = insectGrowthModel;
                    break;
                }
            }

            DictionaryInsectStoryListItem dictionaryInsectStoryListItem = CreateDictionaryInsectStoryListItem(tmpInsectGrowthModel, dictionaryInsectStoryModel);
            dictionaryInsectStoryListItems.Add(dictionaryInsectStoryListItem);
        }
    }

    private DictionaryInsectStoryListItem CreateDictionaryInsectStoryListItem(InsectGrowthModel insectGrowthModel, DictionaryInsectStoryModel dictionaryInsectStoryModel)
    {
        DictionaryInsectStoryListItem dictionaryInsectStoryListItem = DictionaryInsectStoryListItem.CreateObject(contentObj.transform);
        dictionaryInsectStoryListItem.Initialize(insectGrowthModel, dictionaryInsectStoryModel);
        // The lambda reads the dialog's onPlayStory only when the item fires, so a handler set on
        // the dialog after Initialize still receives the event.
        dictionaryInsectStoryListItem.onPlayStory = (DictionaryInsectStoryModel model) => {
            if (onPlayStory != null) {
                onPlayStory(model);
            }
        };

        return dictionaryInsectStoryListItem;
    }

    public void OnClickCloseButton()
    {
        CloseDialog();
    }
}
