/*
 * Lays out a vertical leaderboard of player rows inside a ScrollRect and animates one player's
 * move to a new rank. setView clones one of two hidden template rows per entry, stacks them at a
 * fixed spacing, sizes this RectTransform to fit, and scrolls so the current player's row is
 * centred where possible. AnimateArrange relies on the items array and playersInformation filled
 * by setView, whose indices match. It snaps the current row to its target slot and shifts the rows
 * it passes by one space. It then starts delayed tweens for them and recentres the scroll view
 * while the current row's tween runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class OnlineTopPlayerArranger : MonoBehaviour
{
    public float paddingTop;
    public float paddingBottom;
    /// <summary>
    /// paddingTop, paddingBottom and space use the same units as anchoredPosition; space is the
    /// height of one row slot.
    /// </summary>
    public float space;
    public AnimationCurve playerMoveCurve;
    public AnimationCurve anotherPlayerMoveDownCurve;
    public AnimationCurve anotherPlayerMoveUpCurve;
    public OnlineTopPlayerItemController player;
    public OnlineTopPlayerItemController anotherPlayer;

    private RectTransform _rectTransform;
    public RectTransform rectTransform {
        get {
            if (_rectTransform == null) _rectTransform = this.GetComponent<RectTransform>();
            return _rectTransform;
        }
    }
    /// <summary>
    /// One cloned row per entry of playersInformation.playersInformation, at the same index.
    /// </summary>
    private OnlineTopPlayerItemController[] items;
    [NonSerialized]
    public FOnTopPlayer.PlayerList playersInformation;
    ScrollRect scrollRect;
    RectTransform scrollRectRect;

    void Awake()
    {
        // Both templates stay hidden; only their clones are activated.
        player.gameObject.SetActive(false);
        anotherPlayer.gameObject.SetActive(false);

        // A ScrollRect must exist on this object or a parent, otherwise the next line throws.
        scrollRect = this.GetComponentInParent<ScrollRect>();
        scrollRectRect = scrollRect.GetComponent<RectTransform>();
    }

    public void setView(FOnTopPlayer.PlayerList playersInformation)
    {
        this.playersInformation = playersInformation;
        // Removes rows from an earlier call but keeps the two templates; Unity's Destroy takes
        // effect at the end of the frame.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            if (transform.GetChild(i) != player.transform && transform.GetChild(i) != anotherPlayer.transform)
            {
                UnityEngine.GameObject.Destroy(transform.GetChild(i).gameObject);
            }
        }
        float currentPlayerPosY = 0;
        FOnTopPlayer.PlayerInformation[] playerInformations = playersInformation.playersInformation;
        items = new OnlineTopPlayerItemController[playerInformations.Length];

        for (int i=0;i< playerInformations.Length;i++)
        {
            // The row at playerIndex is cloned from player, every other row from anotherPlayer.
            var prefab = (i == playersInformation.playerIndex) ? player : anotherPlayer;
            var item = UnityEngine.Object.Instantiate(prefab, prefab.transform.parent, false);
            // Each row's y is the centre of its slot: with paddingTop 10 and space 40, row 2 sits
            // at -(10 + 20 + 80) = -110.
            item.rectTransform.anchoredPosition = new Vector2(item.rectTransform.anchoredPosition.x, -(paddingTop + space / 2 + space * i));
            item.setValue(playerInformations[i]);
            item.gameObject.SetActive(true);
            items[i] = item;
            if (i == playersInformation.playerIndex) currentPlayerPosY = item.rectTransform.anchoredPosition.y;
        }

        // For example, 5 rows, space 40 and paddings of 10 each give a height of 220.
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, playerInformations.Length * space + paddingTop + paddingBottom);
        // If playerIndex matches no row, currentPlayerPosY stays 0 and the view scrolls to the
        // top.
        updateScrollRectCenter(currentPlayerPosY);
    }

    /// <summary>
    /// Maps a row's y to verticalNormalizedPosition so the row sits at the viewport's vertical
    /// middle, clamped to the scroll ends. With a 200-high viewport and 600-high content, maxHeight
    /// is 400, and y -300 gives a ratio of (300 - 100) / 400 = 0.5.
    /// </summary>
    void updateScrollRectCenter(float posY)
    {
        float posYAbs = Mathf.Abs(posY);
        float maxHeight;
        maxHeight = Mathf.Max(scrollRect.content.rect.height - scrollRectRect.rect.height, 0);
        float ratio = 0;
        // When maxHeight is 0, every posYAbs falls into the first or second branch, so the division
        // below never divides by zero.
        if(posYAbs <= scrollRectRect.rect.height / 2) {
            ratio = 0;
        }
        else if(posYAbs >= scrollRectRect.rect.height / 2 + maxHeight){
            ratio = 1;
        }
        else {
            ratio = (posYAbs - scrollRectRect.rect.height / 2) / maxHeight;
        }
        // verticalNormalizedPosition is 1 at the top, hence the inversion.
        scrollRect.verticalNormalizedPosition = 1 - ratio;
    }

    /// <summary>
    /// Moves the row at currentPlayerIndex to the slot its new rank earns. If
    /// afterAnotherPlayerIndex is not negative and that player already holds currentPlayerNewRank,
    /// it is the target slot. Otherwise the slot comes from LINQ's stable OrderBy on rank with the
    /// new rank substituted, so ties keep the old list order.
    /// </summary>
    public void AnimateArrange(int currentPlayerIndex, int currentPlayerNewRank, int afterAnotherPlayerIndex, float transitionTime, float delayTime)
    {
        var currentPlayer = this.playersInformation.playersInformation[currentPlayerIndex];

        var list = playersInformation.playersInformation.OrderBy((p) => p != currentPlayer ? p.rank : currentPlayerNewRank).ToList();

        int newPlayerIndex = list.IndexOf(currentPlayer);

        if (afterAnotherPlayerIndex >= 0 && playersInformation.playersInformation[afterAnotherPlayerIndex].rank == currentPlayerNewRank)
            newPlayerIndex = afterAnotherPlayerIndex;

        // items and playersInformation are not reordered here, so indices still follow the setView
        // order.
        var currentPlayerItem = items[currentPlayerIndex];
        float originYPos = currentPlayerItem.rectTransform.anchoredPosition.y;
        float lastYPos = items[newPlayerIndex].rectTransform.anchoredPosition.y;
        // Gap between origin and target divided by transitionTime: origin -110, target -270 and
        // transitionTime 2 give 80.
        float distance = Mathf.Abs((originYPos - lastYPos)) / transitionTime;
        // The row jumps to its target slot at once and the view recentres there before the delayed
        // tween starts.
        currentPlayerItem.rectTransform.anchoredPosition = new Vector2(currentPlayerItem.rectTransform.anchoredPosition.x, lastYPos);
        updateScrollRectCenter(lastYPos);

        // originYPos and lastYPos are captured now; each tween step writes the value to the row
        // and recentres the view.
        currentPlayerItem.StartCoroutine(UniGOFunc.delayCoroutine(() =>
        {
            TweenAction.addTweenAction(currentPlayerItem.gameObject, (value) =>
            {
                currentPlayerItem.rectTransform.anchoredPosition = new Vector2(currentPlayerItem.rectTransform.anchoredPosition.x, value);
                updateScrollRectCenter(value);
            }, new Vector2(lastYPos, originYPos), distance, playerMoveCurve);
        }, delayTime));

        // Rows between the old and new slot shift one space toward the old slot immediately, then
        // tween over one space after a staggered delay. If the slot is unchanged, neither branch
        // runs.
        if (currentPlayerIndex < newPlayerIndex)
        {
            int i = 0;
            for (int index = currentPlayerIndex + 1; index <= newPlayerIndex; index++)
            {
                var anotherPlayerItem = items[index];
                // Number of slots passed, the same for every row. With 4 slots and distance 80,
                // anotherDistance is 20, the tween gets 16, and the delays before delayTime are
                // 64, 44, 24 and 4 for i = 0 to 3.
                float anotherPlayerTransitionTime = Mathf.Abs(currentPlayerIndex - newPlayerIndex);
                float anotherDistance = distance / anotherPlayerTransitionTime;
                anotherPlayerItem.rectTransform.anchoredPosition = new Vector2(anotherPlayerItem.rectTransform.anchoredPosition.x, anotherPlayerItem.rectTransform.anchoredPosition.y + space);
                anotherPlayerItem.StartCoroutine(UniGOFunc.delayCoroutine(() =>
                {
                    // anchoredPosition.y is read when the delayed action runs, after the shift
                    // above, so the pair spans the shifted position and the original one.
                    TweenAction.addTweenAction(anotherPlayerItem.gameObject, (value) =>
                    {
                        anotherPlayerItem.rectTransform.anchoredPosition = new Vector2(anotherPlayerItem.rectTransform.anchoredPosition.x, value);
                    }, new Vector2(anotherPlayerItem.rectTransform.anchoredPosition.y, anotherPlayerItem.rectTransform.anchoredPosition.y - space), anotherDistance * 0.8f, anotherPlayerMoveUpCurve);
                }, Mathf.Max((anotherPlayerTransitionTime - i) * anotherDistance - anotherDistance * 0.8f, 0) + delayTime));
                i++;
            }
        }
        else if (currentPlayerIndex > newPlayerIndex)
        {
            int i = 0;
            // Mirror of the branch above for a rise: rows from newPlayerIndex to
            // currentPlayerIndex - 1 shift down one space and use anotherPlayerMoveDownCurve.
            for (int index = currentPlayerIndex - 1; index >= newPlayerIndex; index--)
            {
                var anotherPlayerItem = items[index];
                float anotherPlayerTransitionTime = Mathf.Abs(currentPlayerIndex - newPlayerIndex);
                float anotherDistance = distance / anotherPlayerTransitionTime;
                anotherPlayerItem.rectTransform.anchoredPosition = new Vector2(anotherPlayerItem.rectTransform.anchoredPosition.x, anotherPlayerItem.rectTransform.anchoredPosition.y - space);
                anotherPlayerItem.StartCoroutine(UniGOFunc.delayCoroutine(() =>
                {
                    TweenAction.addTweenAction(anotherPlayerItem.gameObject, (value) =>
                    {
                        anotherPlayerItem.rectTransform.anchoredPosition = new Vector2(anotherPlayerItem.rectTransform.anchoredPosition.x, value);
                    }, new Vector2(anotherPlayerItem.rectTransform.anchoredPosition.y, anotherPlayerItem.rectTransform.anchoredPosition.y + space), anotherDistance * 0.8f, anotherPlayerMoveDownCurve);
                }, Mathf.Max((anotherPlayerTransitionTime - i) * anotherDistance - anotherDistance * 0.8f, 0) + delayTime));
                i++;
            }
        }

        // The rank display receives the same timing value and delay as the move tween.
        items[currentPlayerIndex].animateRank(currentPlayerNewRank, distance, delayTime);
    }
}
