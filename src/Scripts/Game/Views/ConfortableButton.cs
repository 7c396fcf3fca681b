/*
 * Plays a press-and-release animation on tap. onStartAnimation fires first, the press animation
 * leads into the release by callback name, and onCompleteAnimation fires when the release ends.
 */
using UnityEngine;
using System;

// 押すと弾むボタン(虫のタップ)
public class ConfortableButton : MonoBehaviour
{
    public Action onStartAnimation;
    public Action onCompleteAnimation;

    public void OnClickButton()
    {
        if (onStartAnimation != null)
        {
            onStartAnimation();
        }

        AnimationUtil.StartClickAnimation(gameObject, false, gameObject, "OnCompleteClickAnimation");
    }

    /// <summary>
    /// This method is private but is reached by name as the press animation's completion message.
    /// </summary>
    private void OnCompleteClickAnimation()
    {
        AnimationUtil.StartClickBackAnimation(gameObject, false, gameObject, "OnCompleteClickBackAnimation");
    }

    private void OnCompleteClickBackAnimation()
    {
        if (onCompleteAnimation != null)
        {
            onCompleteAnimation();
        }
    }
}
