/*
 * Keeps the leaderboard as JSON in PlayerPrefs under one key. requestTopPlayerInformation passes a
 * fixed fifteen-entry list to its handler synchronously and then returns the previously saved
 * list. Callers therefore get the new list through the handler and the old one as the return
 * value, and saving is left to them.
 */
using UnityEngine;

[System.Serializable]
public static class FOnTopPlayer
{
    [System.Serializable]
    public class PlayerList
    {
        /// <summary>
        /// An index into playersInformation for the local player's entry, not a rank. The fixed
        /// list uses 2, which is the entry ranked 3.
        /// </summary>
        public int playerIndex;

        public PlayerInformation[] playersInformation;
    }

    [System.Serializable]
    public class PlayerInformation
    {
        /// <summary>
        /// Ranks need not match positions: in the fixed list, entries past the eighth have ranks
        /// 10, 12 and upward.
        /// </summary>
        public int rank;

        public string name;

        public int coin;
    }

    static string TOP_LIST_KEY = "TopPlayer";

    public static PlayerList requestTopPlayerInformation(System.Action<PlayerList> handler)
    {
        handler(new PlayerList
        {
            playerIndex = 2,
            playersInformation = new PlayerInformation[]
            {
                new PlayerInformation{rank = 1, name = "ABC", coin = 1201 },
                new PlayerInformation{rank = 2, name = "ABCD", coin = 1000 },
                new PlayerInformation{rank = 3, name = "ABCE", coin = 900 },
                new PlayerInformation{rank = 4, name = "ABCF", coin = 800 },
                new PlayerInformation{rank = 5, name = "ABCG", coin = 700 },
                new PlayerInformation{rank = 6, name = "ABCH", coin = 600 },
                new PlayerInformation{rank = 7, name = "ABCI", coin = 500 },
                new PlayerInformation{rank = 8, name = "ABCH", coin = 600 },
                new PlayerInformation{rank = 10, name = "ABCI", coin = 500 },
                new PlayerInformation{rank = 12, name = "ABCI", coin = 500 },
                new PlayerInformation{rank = 15, name = "ABCI", coin = 500 },
                new PlayerInformation{rank = 18, name = "ABCI", coin = 500 },
                new PlayerInformation{rank = 20, name = "ABCI", coin = 500 },
                new PlayerInformation{rank = 22, name = "ABCI", coin = 500 },
                new PlayerInformation{rank = 24, name = "ABCI", coin = 500 }
            }
        });

        return getPlayerList();
    }

    public static PlayerList getPlayerList()
    {
        // Returns null when nothing is saved yet, with no fallback object, so callers must check
        // the result.
        return JsonUtility.FromJson<PlayerList>(PlayerPrefs.GetString(TOP_LIST_KEY, string.Empty));
    }

    public static void setPlayerList(PlayerList Info)
    {
        PlayerPrefs.SetString(TOP_LIST_KEY, JsonUtility.ToJson(Info));
        PlayerPrefs.Save();
    }
}
