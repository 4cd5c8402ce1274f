/*
 * Creates each missing cross-scene manager from its prefab; HudManager is created before
 * SDKManager, so the message SDKManager logs on wake reaches the on-screen log.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public GameObject gameManager;
    public GameObject soundManager;
    public GameObject sdkManager;
    public GameObject hudManager;

    private void Awake()
    {
        if (GameManager.Instance == null)
        {
            Instantiate(gameManager);
        }
        if (SoundManager.Instance == null)
        {
            Instantiate(soundManager);
        }
        if (HudManager.Instance == null)
        {
            Instantiate(hudManager);
        }
        if (SDKManager.Instance == null)
        {
            Instantiate(sdkManager);
        }
    }
}
