/*
 * Shows one shop item's pack count and sprite. When the callback reports a Protect enemy type, the
 * health-recover item is greyed out and made unclickable. The slot's TweenScale, if present, runs
 * only while the count is zero. A click uses the item through iUIItemSlotCallback when at least
 * one is held. Otherwise it asks the scene's SnipUIManager to show a no-item prompt, but only for
 * ids that GetByItemId recognises. updateData sets itemEable, so it should run before clicks
 * matter.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnipUIItemSlot : MonoBehaviour
{
    public UILabel label;
    public UISprite sprite;
    public WeaponConfiguration.ShopItem item;
    public IUIItemSlotCallback iUIItemSlotCallback;

    public bool itemEable = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updateData()
    {

        int num = GameSetting.GetInstance().getPackItemNum(item.id);
        label.text = GameSetting.GetInstance().getPackItemNum(item.id).ToString();

        // The health-recover item is blocked only when the enemy type is Protect. Every other
        // combination resets the slot to white and enabled.
        if (iUIItemSlotCallback.enemyType == SFSM_Sniper_Zombie.StoryEnemyType.Protect && item == GameSetting.GetInstance().weaponConfiguration.healthRecover)
        {
            sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            itemEable = false;
        }
        else
        {
            sprite.color = Color.white;
            itemEable = true;
        }

        label.gameObject.SetActive(true);

        // With zero items left the slot's scale tween is switched on, and with any items it is
        // switched off.
        if (num == 0)
        {
            TweenScale ts = this.GetComponent<TweenScale>();
            if (ts != null)
            {
                ts.enabled = true;
            }
        }
        else
        {
            TweenScale ts = this.GetComponent<TweenScale>();
            if (ts != null)
            {
                ts.enabled = false;
            }
        }

        sprite.spriteName = item.altasName;
    }
    public void OnItemClick()
    {
        if (itemEable)
        {
            if (GameSetting.GetInstance().getPackItemNum(item.id) > 0)
            {
                iUIItemSlotCallback.OnUserItem(item);
            }
            else
            {
                itemType _type = GetByItemId(item.id);
                // The prompt is skipped when no SnipUIManager exists in the scene or when the id
                // maps to none.
                if (FindObjectOfType<SnipUIManager>() != null && _type != itemType.none)
                {
                    FindObjectOfType<SnipUIManager>().CreateNoItemUI(_type, item);
                }
            }
        }

    }

    static Dictionary<string, int> itemIndexLookup;

    /// <summary>
    /// Maps four fixed item ids to an itemType. Any other id, including a null one, falls through
    /// and returns none.
    /// </summary>
    public itemType GetByItemId(string id)
    {
        itemType _type = itemType.none;
        switch (id)
        {
            case "900001":
                _type = itemType.Timefreeze;
                break;
            case "1100001":
                _type = itemType.zombieAttractTarget;
                break;
            case "1000001":
                _type = itemType.HeadLargen;
                break;
            case "800001":
                _type = itemType.HealthRecover;
                break;
        }

        return _type;
    }
}
