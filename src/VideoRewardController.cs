/*
 * Offers a random reward after a rewarded video: two item kinds and a coin amount. They are shown
 * in a popup that is created from a Resources prefab on first use and kept as a static instance.
 * potentialVideoReward plays the ad, showVideoReward rolls the rewards and displays them, and
 * collectButton adds them to GamePref once and refreshes the coin and item displays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class VideoRewardController : MonoBehaviour
{
    public VideoRewardItemContentController item1;
    public VideoRewardItemContentController item2;
    public ItemInfo[] itemsInfo;
    public VideoRewardCoinContentController coinItem;

    public static VideoRewardController instance;

    ItemInfo[] lastItemsReward;
    int coinReward;

    // Use this for initialization
    void Awake ()
    {
        instance = this;
    }

    public static void potentialVideoReward()
    {
        if (GlobalFunction.checkreadyvideoads())
        {
            GameObject obj = null;
            // A temporary StopTimeRegister object exists while the ad runs. It is destroyed when
            // the ad reports back, whether or not the ad was processed.
            GlobalFunction.itemVideoRewardAds(()=> {
                obj = new GameObject("StopTime");
                obj.AddComponent<StopTimeRegister>();
            }, (processed)=> {
                if (processed)
                {
                    showVideoReward();
                }
                if (obj != null)
                {
                    Destroy(obj);
                }
            });
        }
    }

    public static void showVideoReward()
    {
        if(instance == null)
        {
            instance = newVideoRewardView();
        }
        instance.UpdateContent();
        instance.GetComponent<Popup>().show();
    }

    static VideoRewardController newVideoRewardView()
    {
        VideoRewardController prefab = Resources.Load<VideoRewardController>("VideoReward");
        // The popup is parented under the canvas with the highest sorting order, so it draws above
        // the other canvases.
        instance = Instantiate(prefab, FindObjectsOfType<Canvas>().OrderBy(a=>a.sortingOrder).LastOrDefault().transform, false);
        return instance;
    }

    public void UpdateContent()
    {
        foreach(var item in itemsInfo)
        {
            // A random subID from 0 to 99 per kind gives the random order used below for choosing.
            item.subID = Random.Range(0, 100);
            item.updateCurrentItemNumber();
        }

        // Prefers item kinds the player holds fewer than 5 of; if fewer than two qualify, every
        // kind is a candidate. itemsInfo needs at least two entries, because choose[1] is read.
        var can = itemsInfo.Where(a => a.paramCurrentItemNumber < 5);
        if(can.Count() < 2)
        {
            can = itemsInfo;
        }

        var choose = can.OrderBy(a => a.subID).ToArray();
        float rand = Random.Range(1f, 2f);
        var item1 = choose[0];
        var item2 = choose[1];
        var randomValues = randomValue(3);
        // Example: shares 0.5, 0.3 and 0.2 with rand 1.5 give 0.75, 0.45 and 0.3, so the rewards
        // are ceil(2.25) = 3 items, ceil(1.35) = 2 items and ceil(0.60) * 100 = 100 coins. Lerp
        // clamps at 1, so each item count is 1 to 3 and coins are 100 or 200.
        item1.collectNumber = Mathf.CeilToInt(Mathf.Lerp(0.001f, 3f, randomValues[0] * rand));
        item2.collectNumber = Mathf.CeilToInt(Mathf.Lerp(0.001f, 3f, randomValues[1] * rand));
        coinReward = Mathf.CeilToInt(Mathf.Lerp(0.001f, 2f, randomValues[2] * rand)) * 100;
        lastItemsReward = new ItemInfo[] { item1, item2 };

        coinItem.setValue(coinReward);
        this.item1.setValue(item1.collectNumber, item1.sprite);
        this.item2.setValue(item2.collectNumber, item2.sprite);
    }

    float[] randomValue(int number)
    {
        // The draws are divided by their sum, so the shares add up to 1.
        float[] values = new float[number];
        float total = 0;
        for (int i = 0; i < number; i++)
        {
            values[i] = Random.Range(0, 1f);
            total += values[i];
        }

        for (int i = 0; i < number; i++)
        {
            values[i] /= total;
        }
        return values;
    }

    public void collectButton()
    {
        GetComponent<Popup>().hide();
        // A null list means nothing is waiting to be collected; the popup still hides. Clearing
        // the list afterwards stops a second click from granting the rewards twice.
        if(lastItemsReward == null)
        {
            return;
        }
        if (coinReward > 0)
        {
            GamePref.addCoin(coinReward);
            foreach (var coin in FindObjectsOfType<CoinController>())
            {
                coin.updateUI(0, 0.6f);
            }
            foreach(var shopCoin in FindObjectsOfType<ShopCoinController>())
            {
                shopCoin.updateCoinUI(0.6f, 0f);
            }
        }

        foreach(var item in lastItemsReward)
        {
            item.addItem();
        }

        lastItemsReward = null;
        coinReward = 0;
    }

    void OnDestroy()
    {
        // The static field is cleared only if it still points to this instance.
        if(instance == this)
        {
            instance = null;
        }
    }

    [System.Serializable]
    public class ItemInfo
    {
        public string name;
        public Sprite sprite;
        [System.NonSerialized]
        public int subID;
        [System.NonSerialized]
        public int collectNumber;
        [System.NonSerialized]
        public int paramCurrentItemNumber;

        /// <summary>
        /// Counts of zero or less grant nothing. Names are matched exactly and are case-sensitive,
        /// and any name other than health, super damage or shield adds freeze.
        /// </summary>
        public void addItem()
        {
            if(collectNumber <= 0)
            {
                return;
            }

            if (name.Equals("health"))
            {
                GamePref.addHealth(collectNumber);
            }
            else if (name.Equals("super damage"))
            {
                GamePref.addSA(collectNumber);
            }
            else if (name.Equals("shield"))
            {
                GamePref.addShield(collectNumber);
            }
            else
            {
                GamePref.addFreeze(collectNumber);
            }

            foreach(var itemNumberController in FindObjectsOfType<ItemNumberCountController>())
            {
                itemNumberController.UpdateNumberCount();
            }
        }

        /// <summary>
        /// Uses the same name mapping as addItem to read how many of this kind the player already
        /// holds.
        /// </summary>
        public void updateCurrentItemNumber()
        {
            if (name.Equals("health"))
            {
                paramCurrentItemNumber = GamePref.getHealth();
            }
            else if (name.Equals("super damage"))
            {
                paramCurrentItemNumber = GamePref.getSA();
            }
            else if (name.Equals("shield"))
            {
                paramCurrentItemNumber = GamePref.getShield();
            }
            else
            {
                paramCurrentItemNumber = GamePref.getFreeze();
            }
        }
    }
}
