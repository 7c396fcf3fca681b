/*
 * Runs a looping sprite animation on the Image component of the same GameObject by counting
 * rendered frames. Every frameInterval calls to Update, it advances to the next sprite in
 * spriteList and wraps back to the first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UguiAnimationComponent : MonoBehaviour
{
    [SerializeField] private List<Sprite> spriteList = new List<Sprite>();
    
    private Image image;
    private string baseName;
    private int frameCount;
    private int nowFrame;

    /// <summary>
    /// Counted in Update calls, not seconds, so the real speed follows the frame rate.
    /// </summary>
    public int frameInterval = 5;
    
    //------------基本処理---------------
    
    // Use this for initialization
    void Start ()
    {
        // Looks up the Image on this GameObject; Update writes to it, so Start must run first.
        this.image = this.gameObject.GetComponent<Image>();
        
        if (0 < spriteList.Count)
        {
            this.image.sprite = spriteList[this.nowFrame];
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (spriteList.Count == 0)
        {
            return;
        }
        
        //フレームカウンターのインクリメント
        this.frameCount++;
        
        // With frameInterval 5 and four sprites, the shown index moves 0, 1, 2, 3, 0 and changes
        // on every fifth frame.
        if (frameInterval <= this.frameCount)
        {
            this.frameCount = 0;
            this.nowFrame += 1; //フレームのインクリメント
            
            //ループ処理
            this.nowFrame = this.nowFrame % this.spriteList.Count;
            //アニメーションの更新
            this.image.sprite = this.spriteList[this.nowFrame];
        }
    }

    //------------追加処理---------------

    public void SetSpriteList(List<Sprite> spriteList)
    {
        // Replaces the list without resetting nowFrame; the modulo on the next advance brings the
        // index back into the new list's range.
        this.spriteList = spriteList;
    }
}
