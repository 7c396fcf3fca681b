/*
 * Plays the sound effect chosen in the inspector through the SoundManager singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SEPlayer : MonoBehaviour
{
    [SerializeField] private SoundManager.SE seId;
    
    public void PlaySE()
    {
        Singleton<SoundManager>.I.PlaySE(seId, false, 0f);
    }
}
