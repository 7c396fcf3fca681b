/*
 * Places a cloud sprite on the farm field and drifts it to the right until it passes a
 * screen-based limit, then destroys it. Initialize sets the sprite, the starting position and a
 * random scale, and records that position as the origin. Each Update then positions the cloud from
 * the origin and the elapsed time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudImage : MonoBehaviour
{
    protected const float IMAGE_BASE_WIDTH = 50;

    [SerializeField] private Image cloudImage;
    protected float fieldHeight;
    protected float time;
    protected Vector2 originPos;

    public static CloudImage CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<CloudImage>("Prefabs/Game/Common/CloudImage", transform);
    }

    void Update()
    {
        // The position is recomputed from the origin and the total elapsed time, so the cloud
        // moves 10 units per second and the motion does not depend on the previous frame.
        time += Time.deltaTime;

        var rt = this.GetComponent<RectTransform>();

        rt.localPosition = new Vector2(originPos.x + time * 10, originPos.y);
        // The cloud is destroyed once its x passes half of (half the screen width plus its own
        // width). With a 1080-wide screen and a 200-wide cloud, the limit is (540 + 200) / 2 =
        // 370.
        if ((Singleton<GlobalGameData>.I.screenSize.x / 2 + rt.sizeDelta.x) / 2 < rt.localPosition.x)
        {
            Destroy(this.gameObject);
        }
    }

    public void Initialize(bool isInitialPlace, float fieldHeight)
    {
        this.fieldHeight = fieldHeight;
        cloudImage.sprite = FarmUtil.GetCloudSprite();

        var rt = this.GetComponent<RectTransform>();

        // Clouds created at setup get a random position from the field height; clouds spawned
        // later use FarmUtil.GetCloudPos instead.
        if (isInitialPlace)
        {
            rt.localPosition = FarmUtil.GetRandomCloudPos(this.fieldHeight);
        }
        else
        {
            rt.localPosition = FarmUtil.GetCloudPos(this.fieldHeight);
        }

        // Taken after the position is chosen, so Update drifts the cloud from its real start.
        originPos = rt.localPosition;

        var scale = FarmUtil.GetCloudScale();
        rt.localScale = new Vector2(scale, scale);
    }
}
