/*
 * Debug dialog that sends server-side cheat requests typed into input fields. Each button handler
 * reads its field or fields and does nothing if any is empty. Otherwise it parses the text as an
 * int and builds the matching API model. StartRequest and FinishRequest bracket each call by
 * turning the shared CommonColider on and off. The finish callback goes through
 * ProcessForRequestResult, which clears the fields on success and opens a retry for errors. The
 * two dictionary requests skip the API model callbacks and call NetworkManager directly with the
 * same collider bracketing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugDialog : Dialog
{
    [SerializeField] private InputField addCoinNumInputField;
    [SerializeField] private InputField updateUserTutorialStepInputField;
    [SerializeField] private InputField addItemIdInputField;
    [SerializeField] private InputField addItemNumInputField;
    [SerializeField] private InputField addFeedItemIdInputField;
    [SerializeField] private InputField addFeedItemNumInputField;
    [SerializeField] private InputField updateInsectLevelInputField;
    [SerializeField] private InputField updateInsectGrowthInputField;
    [SerializeField] private InputField updateInsectHeartInputField;
    [SerializeField] private InputField forwardInsectGrowthInputField;
    [SerializeField] private InputField createInsectEventInputField;
    [SerializeField] private InputField playStoryLevelInputField;

    /// <summary>
    /// Invoked by the reflection button; what it reloads is up to whoever assigns it.
    /// </summary>
    public Action onReloadScene;

    /// <summary>
    /// Uses new to hide the base Dialog.CreateObject, so it returns this subclass built from its
    /// own prefab.
    /// </summary>
    public static new  DebugDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<DebugDialog>("Prefabs/Game/DebugDialog", transform);
    }
    
    public void Initialize()
    {
    }
    
    /// <summary>
    /// Assigned as onStartRequest on every API model, so the common collider is turned on while a
    /// request is in flight.
    /// </summary>
    private void StartRequest()
    {
        Singleton<CommonColider>.I.SetEnabled(true);
    }
    
    private void FinishRequest()
    {
        Singleton<CommonColider>.I.SetEnabled(false);
    }

    /// <summary>
    /// Shared finish handling for the API-model requests. If the error code means success, it runs
    /// onSuccess. Otherwise it runs onError, or, when none is given, calls
    /// NetworkUtil.RetryForRequest with the original model and the error text. No caller in this
    /// class passes onError, so failures always reach the retry path.
    /// </summary>
    private void ProcessForRequestResult<T>(T apiModel, T retModel, Action onSuccess = null, Action onError = null) where T : BaseApiModel, new()
    {
        var ret = NetworkUtil.CheckErrorCode(retModel.error.errorCode);
        if (ret == NetworkUtil.ErrorType.SUCCESS)
        {
            if (onSuccess != null)
            {
                onSuccess();
            }
        }
        else
        {
            if (onError != null)
            {
                onError();
            }
            else
            {
                NetworkUtil.RetryForRequest(apiModel, retModel.error.errorString, transform);
            }
        }

        // Runs on both success and error, so the collider turned on by StartRequest is always
        // turned off again once a result arrives.
        FinishRequest();
    }

    //ボタン押下処理
    public void OnClickAddCoinButton()
    {
        var num = addCoinNumInputField.text;
        if (string.IsNullOrEmpty(num))
        {
            return;
        }
        
        // Only empty text is rejected; non-numeric text makes int.Parse throw before any request
        // is sent. The same holds for every handler below.
        RequestAddCoin(int.Parse(num));
    }

    private void RequestAddCoin(int num)
    {
        var apiModel = new DebugsAddCoinApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                // Clearing the field only on success keeps the typed value when the request fails
                // and goes to retry.
                addCoinNumInputField.text = string.Empty;
            });
        };
        // The callbacks are assigned before Request is called, so they are already set when the
        // request starts and finishes.
        apiModel.Request(num);
    }
    
    public void OnClickUpdateUserTutorialStepButton()
    {
        var tutorialStep = updateUserTutorialStepInputField.text;
        if (string.IsNullOrEmpty(tutorialStep))
        {
            return;
        }
        
        RequestUpdateUserTutorialStep(int.Parse(tutorialStep));
    }
    
    private void RequestUpdateUserTutorialStep(int tutorialStep)
    {
        var apiModel = new DebugsUpdateUserTutorialStepApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                updateUserTutorialStepInputField.text = string.Empty;
            });
        };
        apiModel.Request(tutorialStep);
    }

    public void OnClickAddItemButton()
    {
        var itemId = addItemIdInputField.text;
        var num = addItemNumInputField.text;

        // Both the item id and the count are required; if either is empty, nothing is sent.
        if (string.IsNullOrEmpty(itemId) || string.IsNullOrEmpty(num))
        {
            return;
        }
        
        RequestAddItem(int.Parse(itemId), int.Parse(num));
    }
    
    private void RequestAddItem(int itemId, int num)
    {
        var apiModel = new DebugsAddUserItemApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                addItemIdInputField.text = string.Empty;
                addItemNumInputField.text = string.Empty;
            });
        };
        apiModel.Request(itemId, num);
    }
    
    public void OnClickAddFeedItemButton()
    {
        var itemId = addFeedItemIdInputField.text;
        var num = addFeedItemNumInputField.text;

        if (string.IsNullOrEmpty(itemId) || string.IsNullOrEmpty(num))
        {
            return;
        }
        
        RequestAddFeedItem(int.Parse(itemId), int.Parse(num));
    }
    
    private void RequestAddFeedItem(int itemId, int num)
    {
        var apiModel = new DebugsAddUserFeedItemApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                addFeedItemIdInputField.text = string.Empty;
                addFeedItemNumInputField.text = string.Empty;
            });
        };
        apiModel.Request(itemId, num);
    }

    public void OnClickUpdateInsectLevelButton()
    {
        var insectLevel = updateInsectLevelInputField.text;
        if (string.IsNullOrEmpty(insectLevel))
        {
            return;
        }
        
        RequestUpdateInsectLevel(int.Parse(insectLevel));
    }
    
    private void RequestUpdateInsectLevel(int level)
    {
        var apiModel = new DebugsUpdateInsectLevelApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                updateInsectLevelInputField.text = string.Empty;
            });
        };
        apiModel.Request(level);
    }
    
    public void OnClickUpdateInsectGrowthButton()
    {
        var growth = updateInsectGrowthInputField.text;
        if (string.IsNullOrEmpty(growth))
        {
            return;
        }
        
        RequestUpdateInsectGrowth(int.Parse(growth));
    }

    private void RequestUpdateInsectGrowth(int level)
    {
        var apiModel = new DebugsUpdateInsectGrowthApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                updateInsectGrowthInputField.text = string.Empty;
            });
        };
        apiModel.Request(level);
    }
    
    public void OnClickUpdateInsectHeartButton()
    {
        var insectHeart = updateInsectHeartInputField.text;
        if (string.IsNullOrEmpty(insectHeart))
        {
            return;
        }
        
        RequestUpdateInsectHeart(int.Parse(insectHeart));
    }

    private void RequestUpdateInsectHeart(int level)
    {
        var apiModel = new DebugsUpdateInsectHeartApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                updateInsectHeartInputField.text = string.Empty;
            });
        };
        apiModel.Request(level);
    }

    public void OnClickForwardInsectGrowthButton()
    {
        var addMinutes = forwardInsectGrowthInputField.text;
        if (string.IsNullOrEmpty(addMinutes))
        {
            return;
        }
        
        // The number is passed on as minutes to move the insect's growth forward.
        RequestForwardInsectGrowth(int.Parse(addMinutes));
    }
    
    private void RequestForwardInsectGrowth(int addMinutes)
    {
        var apiModel = new DebugsForwardInsectGrowthApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                forwardInsectGrowthInputField.text = string.Empty;
            });
        };
        apiModel.Request(addMinutes);
    }
    
    public void OnClickCreateInsectEventButton()
    {
        var eventId = createInsectEventInputField.text;
        if (string.IsNullOrEmpty(eventId))
        {
            return;
        }
        
        RequestCreateInsectEvent(int.Parse(eventId));
    }
    
    private void RequestCreateInsectEvent(int eventId)
    {
        var apiModel = new DebugsCreateInsectEventApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                createInsectEventInputField.text = string.Empty;
            });
        };
        apiModel.Request(eventId);
    }
    
        public void OnClickPlayInsectStoryButton()
    {
        var level = playStoryLevelInputField.text;
        if (string.IsNullOrEmpty(level))
        {
            return;
        }
        
        RequestInsectsPlayStory(int.Parse(level));
    }
    
    public void RequestInsectsPlayStory(int insectStoryId)
    {
        // Uses the regular story API rather than a debug one, so it replays a story by id the same
        // way normal play does.
        var apiModel = new InsectsPlayStoryApiModel();
        apiModel.onStartRequest = StartRequest;
        apiModel.onFinishRequest = (ret) =>
        {
            ProcessForRequestResult(apiModel, ret, () =>
            {
                // On success, the returned growth, story and scenes open a story dialog with no
                // reward, and the level field is cleared.
                CreateInsectStoryDialog(ret.content.insectGrowth, ret.content.insectStory, ret.content.insectStoryScenes, null);
                playStoryLevelInputField.text = string.Empty;
            });
        };
        apiModel.Request(insectStoryId);
    }
    
    /// <summary>
    /// Creates the story dialog as a child of this dialog, initializes it and starts the story. It
    /// then hides the game header and sets onFinishStory to show the header again when the story
    /// ends.
    /// </summary>
    public InsectStoryDialog CreateInsectStoryDialog(InsectGrowthModel insectGrowthModel, InsectStoryModel insectStory, List<StorySceneModel> insectStoryScenes, RewardModel rewardModel)
    {
        var dialog = InsectStoryDialog.CreateObject(transform);
        dialog.Initialize(insectGrowthModel, insectStory, insectStoryScenes, rewardModel);
        dialog.ShowStory();

        dialog.onFinishStory = () =>
        {
            Singleton<GameDataManager>.I.ShowHeader();
        };
        
        Singleton<GameDataManager>.I.HideHeader();
        
        return dialog;
    }
    
    private void RequestOpenAllDictionary()
    {
        var apiModel = new DebugsOpenAllDictionaryApiModel();
        
        // Sends the request by URL through NetworkManager, and the typed result comes back in this
        // callback.
        Singleton<NetworkManager>.I.Request(apiModel.url, (DebugsOpenAllDictionaryApiModel ret) =>
        {
            var result = NetworkUtil.CheckErrorCode(ret.error.errorCode);
            if (result != NetworkUtil.ErrorType.SUCCESS)
            {
                // On error, a retry dialog is opened whose retry action calls this method again
                // from the start.
                NetworkUtil.OpenRetryDialog(ret.error.errorString, transform, () =>
                {
                    RequestOpenAllDictionary();
                }, null);
            }
            
            // The collider is turned off after every response, whether or not it succeeded.
            Singleton<CommonColider>.I.SetEnabled(false);
        });

        // The collider is turned on right after the request is issued, and the callback above
        // turns it off when the response arrives.
        Singleton<CommonColider>.I.SetEnabled(true);
    }
    
    private void RequestCloseAllDictionary()
    {
        var apiModel = new DebugsCloseAllDictionaryApiModel();
        
        Singleton<NetworkManager>.I.Request(apiModel.url, (DebugsCloseAllDictionaryApiModel ret) =>
        {
            var result = NetworkUtil.CheckErrorCode(ret.error.errorCode);
            if (result != NetworkUtil.ErrorType.SUCCESS)
            {
                NetworkUtil.OpenRetryDialog(ret.error.errorString, transform, () =>
                {
                    RequestCloseAllDictionary();
                }, null);
            }
            
            // The same as the open request: the collider is turned off after every response, and
            // an error retries through a fresh call of this method.
            Singleton<CommonColider>.I.SetEnabled(false);
        });

        Singleton<CommonColider>.I.SetEnabled(true);
    }

    public void OnClickCloseButton()
    {
        CloseDialog();
    }
    
    public void OnClickReflectionButton()
    {
        // Does nothing if no listener has been assigned.
        if (onReloadScene != null)
        {
            onReloadScene();
        }
    }
    
    public void OnClickOpenAllDictionaryButton()
    {
        RequestOpenAllDictionary();
    }
    
    public void OnClickCloseAllDictionaryButton()
    {
        RequestCloseAllDictionary();
    }
}
