using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls one hat card in the shop, matched to ShopArmorList.armors by the card's sibling index,
/// so the card order must follow the array order. UpdateUI fills the name, image and price. For
/// paid hats it also shows a countdown for the remaining time. It then picks which button to show:
/// buy when the hat has expired or was never bought, equip when the hat is owned but not worn, and
/// neither when it is worn. buy and equip change the stored current armor and refresh every card
/// through UpdateUIAll.
/// </summary>
public class ShopArmorItemController : MonoBehaviour
{
    public Text title;
    public Image image;
    public Text price;
    public Text expiryTime;
    public Text healthPercentage;
    public Transform infoGroup;
    public CountdownController countdownPrefab;
    public Transform buyButton;
    public Transform equipButton;
    RectTransform m_RectTransform;
    CountdownController countdown;
    /// <summary>
    /// Coin label that is shaken when coins are short; kept so OnDisable can stop the shake.
    /// </summary>
    GameObject priceGO; //to shake
    /// <summary>
    /// One shared delegate reused by every countdown, so each expiry refreshes all cards.
    /// </summary>
    static UnityEngine.Events.UnityAction eventListener;

    public RectTransform rectTransform
    {
        get
        {
            if (m_RectTransform == null)
                m_RectTransform = GetComponent<RectTransform>();
            return m_RectTransform;
        }
    }

    void Awake ()
    {
        countdownPrefab.gameObject.SetActive(false);
    }

    void Start()
    {
    }

    private void OnEnable()
    {
        // Only the card of the hat currently worn scrolls itself into view.
        if (new List<ShopArmorList.Armor>(ShopArmorList.armors).IndexOf(ShopArmorList.getCurrentArmor()) == transform.GetSiblingIndex())
            StartCoroutine(setAtView());
        UpdateUI();
    }
    
    IEnumerator setAtView()
    {
        // Waits a frame so layout has set the rects before positions are measured.
        yield return new WaitForSeconds(0);
        ScrollRect scrollRect = GetComponentInParent<ScrollRect>();
        // The ScrollRect's own rect serves as the viewport here; the moving content is
        // scrollRect.content.
        RectTransform content = scrollRect.GetComponent<RectTransform>();

        Vector2 itemCenter = transform.TransformPoint(rectTransform.rect.center);
        Vector2 viewportCenter = scrollRect.transform.TransformPoint(content.rect.center);
        Vector2 viewportLeftBottom = scrollRect.transform.TransformPoint(content.rect.min);
        Vector2 viewportRightTop = scrollRect.transform.TransformPoint(content.rect.max);
        RectTransform contentRectTransform = scrollRect.content.GetComponent<RectTransform>();
        Vector2 contentLeftBottom = contentRectTransform.TransformPoint(contentRectTransform.rect.min);
        Vector2 contentRightTop = contentRectTransform.TransformPoint(contentRectTransform.rect.max);

        // Horizontal shift that brings the card's centre to the viewport centre.
        Vector2 delta = viewportCenter - itemCenter;
        // The shift is clamped to how far the content overhangs the viewport on that side.
        // Example: a delta of 200 with only 50 of content left of the viewport moves the content
        // 50, so no empty space comes into view.
        if (delta.x >= 0) delta.x = Mathf.Min(delta.x, viewportLeftBottom.x - contentLeftBottom.x);
        else delta.x = -Mathf.Min(Mathf.Abs(delta.x), contentRightTop.x - viewportRightTop.x);
        scrollRect.content.position = new Vector3(scrollRect.content.position.x + delta.x, scrollRect.content.position.y, scrollRect.content.position.z);
    }
    
    public void UpdateUI()
    {
        if (countdown != null) Destroy(countdown.gameObject);

        int i = transform.GetSiblingIndex();
        ShopArmorList.Armor armor = ShopArmorList.armors[i];

        title.text = armor.name;
        image.sprite = armor.getImage();
        price.text = armor.price.ToString() + "   ";

        // The first entry is the free no-hat option, which has no duration or health bonus to
        // show.
        if (i == 0)
        {
            infoGroup.gameObject.SetActive(false);
        }
        else
        {
            infoGroup.gameObject.SetActive(true);
            // Seconds are shown as hours, e.g. 129600 / 60 / 60 = 36 hours.
            expiryTime.text = (armor.expiryTime / 60 / 60).ToString() + " hours";
            healthPercentage.text = "+" + armor.healthPercentage + "%";
        }

        var timeUsed = armor.armorpref.getUsedTime();
        if (timeUsed < armor.expiryTime)
        {
            // The no-hat entry never expires, so it gets no countdown.
            if (i != 0)
            {
                countdown = Instantiate(countdownPrefab, countdownPrefab.transform.parent, false);
                countdown.duration = armor.expiryTime - timeUsed;
                countdown.onCountFinish.AddListener(eventListener ?? (eventListener = () => UpdateUIAll()));
                countdown.gameObject.SetActive(true);
            }
            buyButton.gameObject.SetActive(false);

            // Hides equip on the hat being worn. Reference equality on the shared array makes
            // IndexOf give this card's index for it.
            if (new List<ShopArmorList.Armor>(ShopArmorList.armors).IndexOf(ShopArmorList.getCurrentArmor()) == i)
                equipButton.gameObject.SetActive(false);
            else equipButton.gameObject.SetActive(true);
        }
        else
        {
            buyButton.gameObject.SetActive(true);
            equipButton.gameObject.SetActive(false);
        }
    }

    public void buy()
    {
        ShopArmorList.Armor armor = ShopArmorList.armors[transform.GetSiblingIndex()];

        // Short on coins: the coin label is shaken for 0.5 seconds and its iTween components are
        // removed afterwards.
        if (GamePref.getCoin() < armor.price)
        {
            priceGO = GetComponentInParent<ShopCoinController>().coinLabel.gameObject;
            iTween.ShakePosition(priceGO, new Vector2(8, 8), 0.5f);
            StartCoroutine(destroyiTween(priceGO, 0.5f));
        }
        else
        {
            GamePref.addCoin(-armor.price);
            // Records the purchase time, which starts the hat's expiry clock in ArmorPref.
            armor.armorpref.buy();
            ShopCoinController shopCoinController = GetComponentInParent<ShopCoinController>();
            shopCoinController.updateCoinUI(0, 0);
            ShopArmorList.setCurrentArmor(new List<ShopArmorList.Armor>(ShopArmorList.armors).IndexOf(armor));
            UpdateUIAll();

            // Flags the shop's coin controller that the worn item changed.
            GetComponentInParent<ShopCoinController>().changedWeapon = true;
        }
    }

    public void equip()
    {
        ShopArmorList.Armor armor = ShopArmorList.armors[transform.GetSiblingIndex()];

        ShopArmorList.setCurrentArmor(new List<ShopArmorList.Armor>(ShopArmorList.armors).IndexOf(armor));
        UpdateUIAll();

        GetComponentInParent<ShopCoinController>().changedWeapon = true;
    }

    IEnumerator destroyiTween(GameObject target, float time)
    {
        // Realtime wait, so the cleanup still happens when time scale is 0.
        yield return new WaitForSecondsRealtime(time);
        foreach (iTween t in target.GetComponents<iTween>())
            Destroy(t);
    }

    private void OnDisable()
    {
        // Stops a shake still running when the card is hidden before destroyiTween finishes.
        if (priceGO != null)
            foreach (iTween t in priceGO.GetComponents<iTween>())
                Destroy(t);
    }

    public static void UpdateUIAll()
    {
        foreach (ShopArmorItemController a in FindObjectsOfType<ShopArmorItemController>())
            a.UpdateUI();
    }
}
