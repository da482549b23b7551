/*
 * A floor pickup that is given an item name and quantity through Init and shows that item's icon.
 * When the main player's collider enters its trigger, it plays a pickup sound, adds the items to
 * the main player, logs the pickup and returns itself to the pool.
 */
using UnityEngine;

public class PickableFloorWeaponScript : MonoBehaviour
{

    public string itemName;
    public SpriteRenderer srWeapon;
    public int quantity;
    public AudioSource audioSource;
    public AudioClip audioPickup;

    // Use this for initialization
    void Start()
    {
        // Start and Init both fall back to the shared audio source under the main camera, so
        // either call order leaves one set.
        if (audioSource == null)
            audioSource = Camera.main.transform.Find("audioSource_General").GetComponent<AudioSource>();
    }

    public void Init(string itemName, int quantity)
    {
        this.itemName = itemName;
        this.quantity = quantity;

        if (audioSource == null)
            audioSource = Camera.main.transform.Find("audioSource_General").GetComponent<AudioSource>();

        RefreshWeaponSpriteGameObject();
    }

    void RefreshWeaponSpriteGameObject()
    {
        GItemInfo info = GClassLibrary.GetItemInfo(itemName);
        info.SetSpriteIcon(srWeapon);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        PlayerScript otherPScript = other.GetComponent<PlayerScript>();

        // Other colliders, including players that are not the main player, are ignored.
        if (otherPScript != null && otherPScript.isMainPlayer)
        {
            audioSource.PlayOneShot(audioPickup, 1.3f);
            GameManagerScript._inst._MainPlayer.AddItemAndRecount(this.itemName, this.quantity);
            ScriptGameLog.Log("You picked up " + quantity.ToString() + " x " + this.itemName);

            // The object is recycled instead of destroyed, so a reused one needs Init again for a
            // new item.
            GamePoolableManager.Recycle(this.gameObject);

        }

    }

}
