/*
 * Shows one item icon at a uniform scale inside a prefab instance. It can be set up from either a
 * regular item model or a feed item model; each initializer stores only its own model and asks
 * ItemUtil for the matching sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemImageView : MonoBehaviour
{
    [SerializeField] private Image itemImage;

    private ItemModel itemModel;
    private FeedItemModel feedItemModel;
    private float scale;

    public static ItemImageView CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<ItemImageView>("Prefabs/Common/ItemImageView", transform);
    }

    /// <summary>
    /// The same scale is applied to both axes of this view's transform.
    /// </summary>
    public void Initialize(ItemModel itemModel, float scale)
    {
        this.itemModel = itemModel;
        this.scale = scale;

        transform.localScale = new Vector2(scale, scale);
        itemImage.sprite = ItemUtil.GetItemSprite(itemModel);
    }

    public void InitializeForFeedItem(FeedItemModel feedItemModel, float scale)
    {
        this.feedItemModel = feedItemModel;
        this.scale = scale;

        transform.localScale = new Vector2(scale, scale);
        itemImage.sprite = ItemUtil.GetFeedItemSprite(feedItemModel);
    }
}
