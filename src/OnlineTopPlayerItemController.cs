/*
 * Drives one leaderboard row. setValue fills the rank, name and coin labels and keeps the entry.
 * animateRank later uses that entry's rank as the other value of a delayed tween on the rank
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineTopPlayerItemController : MonoBehaviour
{
    public Text number;
    public Text playerName;
    public Text score;

    private RectTransform _rectTransform;
    public FOnTopPlayer.PlayerInformation info;
    public RectTransform rectTransform
    {
        get
        {
            if (_rectTransform == null) _rectTransform = GetComponent<RectTransform>();
            return _rectTransform;
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public void setValue(FOnTopPlayer.PlayerInformation info)
    {
        this.info = info;
        this.number.text = "#" + info.rank.ToString();
        this.playerName.text = info.name;
        this.score.text = info.coin.ToString();
    }

    /// <summary>
    /// setValue must be called first, since info.rank is read. The label shows to at once. After
    /// the delay, the tween, given to and info.rank, writes each value it reports rounded to a
    /// whole number, so 3.6 becomes "#4".
    /// </summary>
    public void animateRank(int to, float time, float delay)
    {
        number.text = "#" + to.ToString();
        StartCoroutine(UniGOFunc.delayCoroutine(() =>
        {
            TweenAction.addTweenAction(gameObject, (i) =>
            {
                number.text = "#" + Mathf.RoundToInt(i).ToString();
            },
            new Vector2(to, info.rank), time, () =>
            {

            });
        }, delay));
    }
}
