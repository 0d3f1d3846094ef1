/*
 * A pooled pickup. When the player's collider enters its trigger and the player's inventory
 * accepts the item, it disables its collider and starts following the player's transform. It moves
 * 30 units per scaled second each frame. Once within 0.01 on both x and y, it plays a pop sound
 * and hands itself back to ItemManager's pool.
 */
using UnityEngine;

public class ItemObject : MonoBehaviour
{
    public ItemData itemData;
    public ItemManager itemManager;
    public SpriteRenderer spriteRenderer;
    public BoxCollider2D boxCollider;

    public bool isUsed = false;
    public int count = 1;
    private bool _isInteractive = false;
    private Transform followingTransform;
    private Vector3 _fallLocation;

    public void InitItemObject(ItemData itemData, int count)
    {
        this.itemData = itemData;
        this.count = count;
    }

    public void SetPosition(Vector3 pos)
    {
        // Stores the placement point alongside the position; nothing else shown reads it.
        _fallLocation = pos;
        this.transform.position = pos;
    }

    private void Update()
    {
        if(_isInteractive)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, followingTransform.position, TimeController.Instance.DeltaTime * 30f);
            IsArrivalToPlayer();
        }
    }

    private void IsArrivalToPlayer()
    {
        // Only x and y are compared, so a z difference does not delay arrival.
        if (Mathf.Abs(this.transform.position.x - followingTransform.position.x) < 0.01f &&
            Mathf.Abs(this.transform.position.y - followingTransform.position.y) < 0.01f)
        {
            SoundController.Instance.PlayEffectSound("Sounds/pop");
            _isInteractive = false;
            itemManager.ReturnToPool(this);
        }
    }

    #region COLLISIONS
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(Function.DistinguishLayerName(collision.gameObject, "Player"))
        {
            var player = collision.GetComponent<PlayerController>();
            // If AddItem returns false, the item stays where it is and can be touched again.
            if (player.inventory.AddItem(itemData.name, count))
            {
                player.ShowInventoryInUI();
                followingTransform = collision.transform;
                // Turning the collider off stops further trigger hits while the item flies to the
                // player.
                boxCollider.enabled = false;
                _isInteractive = true;
            }
        }
    }
    #endregion
}
