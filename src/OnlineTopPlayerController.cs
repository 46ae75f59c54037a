/*
 * Shows the leaderboard panel and animates the local player's move within it. Start shows any
 * saved list at once. The fresh list arrives through the request handler and is applied by a
 * coroutine at the end of the frame, after Start has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnlineTopPlayerController : MonoBehaviour
{
    public Transform panel;

    private Animator _animator;

    public OnlineTopPlayerArranger arranger;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    void Start()
    {
        panel.gameObject.SetActive(true);

        FOnTopPlayer.PlayerList Info = FOnTopPlayer.requestTopPlayerInformation((i) =>
        {
            StartCoroutine(updateContent(i));
        });

        // On a first run getPlayerList returns null, so the view is filled only by updateContent.
        if (Info != null && Info.playersInformation != null)
        {
            arranger.setView(Info);
            _animator.SetBool("show", true);
        }
    }

    private IEnumerator updateContent(FOnTopPlayer.PlayerList Info)
    {
        yield return new WaitForEndOfFrame();
        // The new list is saved before the arranger's current list is read, so the next Start
        // shows it immediately.
        FOnTopPlayer.setPlayerList(Info);
        // The previous index is used on the new list, so one past its end counts as none.
        int preRank = arranger.playersInformation != null && arranger.playersInformation.playerIndex < Info.playersInformation.Length ? arranger.playersInformation.playerIndex : -1;
        // Takes the rank of the player's entry in the arranger's current list. When
        // arranger.playersInformation is null, both this and preRank are -1, so the fixed list
        // gives AnimateArrange(2, 2, -1, 155f, 0f).
        int newRank = arranger.playersInformation == null ? -1 : arranger.playersInformation.playersInformation[arranger.playersInformation.playerIndex].rank;
        arranger.setView(Info);
        _animator.SetBool("show", true);
        arranger.AnimateArrange(Info.playerIndex, newRank < 0 ? Info.playerIndex : newRank, preRank, 155f, 0f);
    }
}
