/*
 * Lists the user's presents in a scroll content object. Initialize builds one item per present.
 * UpdateUserPresents replaces the items with a new list. Each item's receive tap goes out through
 * onClickReceive with that item's present model. The handler decides what happens next, for
 * example calling UpdateUserPresents with the remaining presents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PresentListDialog : Dialog
{
    [SerializeField]
    private GameObject contentObj;

    private List<UserPresentModel> userPresentModels;

    /// <summary>
    /// This list holds the items created so far, so that UpdateUserPresents can destroy them.
    /// </summary>
    private List<PresentListItem> presentListItems = new List<PresentListItem>();

    public Action<UserPresentModel> onClickReceive;

    public static PresentListDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<PresentListDialog>("Prefabs/Game/Present/PresentListDialog", transform);
    }

    public void Initialize(List<UserPresentModel> userPresentModels)
    {
        this.userPresentModels = userPresentModels;
        CreateUserPresentListItems();
    }

    public void UpdateUserPresents(List<UserPresentModel> userPresentModels)
    {
        this.userPresentModels = userPresentModels;
        ObjectUtil.DestroyObjectList(presentListItems);
        CreateUserPresentListItems();
    }

    private void CreateUserPresentListItems()
    {
        RectTransform component = this.contentObj.GetComponent<RectTransform>();
        // The content is moved to a fixed local position each time the list is built, so a rebuild
        // also resets where it sits.
        component.localPosition = new Vector3(0f, -600f, 0f);

        foreach (UserPresentModel userPresentModel in userPresentModels)
        {
            PresentListItem item = CreatePresentListItem(userPresentModel);
            presentListItems.Add(item);
        }
    }

    private PresentListItem CreatePresentListItem(UserPresentModel userPresentModel)
    {
        PresentListItem presentListItem = PresentListItem.CreateObject(contentObj.transform);
        presentListItem.Initialize(userPresentModel);
        // The wrapper reads onClickReceive at tap time, so a handler assigned after the items
        // exist is still used.
        presentListItem.onClickReceiveButton = delegate(UserPresentModel model)
        {
            if (onClickReceive != null)
            {
                onClickReceive(model);
            }
        };
        return presentListItem;
    }

    public void OnClickCloseButton()
    {
        CloseDialog();
    }
}
