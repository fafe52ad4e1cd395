using UnityEngine;

/// <summary>
/// The holiday gift that NoelManager drops during a campaign round, tagged "Gift". A player's arrow
/// breaks it for gold; otherwise it goes away when it reaches the ground. Either way NoelManager
/// may then drop the next one.
/// </summary>
public class GiftNoel : MonoBehaviour
{
    /// <summary>
    /// Paid through the gold popup when an arrow breaks the gift.
    /// </summary>
    public int gold = 50;

    /// <summary>
    /// Falling speed in world units per second.
    /// </summary>
    public float speed = 1f;

    private bool isFalling;

    /// <summary>
    /// Called right after the gift is spawned at the top of the field.
    /// </summary>
    public void OnStart()
    {
        isFalling = true;
    }

    private void Update()
    {
        if (!isFalling)
        {
            return;
        }
        transform.position += Vector3.down * speed * Time.deltaTime;
        // The bottom of the screen counts as the ground if no Ground collider was met above it.
        if (transform.position.y <= -GameController.instance.height)
        {
            EndFall();
        }
    }

    /// <summary>
    /// The ground's collider (tag "Ground") is met only if the gift or the ground has a Rigidbody2D.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (isFalling && collision.CompareTag("Ground"))
        {
            EndFall();
        }
    }

    /// <summary>
    /// A player's arrow hit the gift (Arrow plays the sound). The gold is credited when the popup's
    /// animation ends (EndAnimation), as for the holiday boxes.
    /// </summary>
    public void OnGiftExplosion()
    {
        // The arrows of one multi-arrow shot can hit it in the same step; only the first counts.
        if (!isFalling)
        {
            return;
        }
        NoelManager.instance.prefabEffectGift.Spawn(Manager.instance.poolTF, transform.position);
        UIManager.instance.goldAddEffectGoldGift.text = "+" + gold;
        UIManager.instance.EffectGoldGiftPanel.SetActive(true);
        UIManager.instance.effectGoldGoldGift.Play();
        EndFall();
    }

    private void EndFall()
    {
        isFalling = false;
        NoelManager.instance.OnGiftOnGround();
        gameObject.Recycle();
    }
}
