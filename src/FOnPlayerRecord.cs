/*
 * Reads and writes the player's statistics as JSON in PlayerPrefs under one key.
 * requestPlayerRecord calls its handler synchronously with a fixed sample record and then returns
 * whatever is saved. It does not overwrite the saved record, so the two can differ.
 */
using UnityEngine;

[System.Serializable]
public static class FOnPlayerRecord
{
    [System.Serializable]
    public class Records
    {
        public int win;
        public int draw;
        public int lose;
        public int mwin;
        public int kills;
        public int headshot;
        public int best_survival_time;
        public int best_countdown_score;
    }

    private static string RECORD_KEY = "PlayerRecords";

    public static Records requestPlayerRecord(System.Action<Records> handler)
    {
        handler(new Records
        {
            win = 100,
            draw = 50,
            lose = 100,
            mwin = 5,
            kills = 1000,
            headshot = 100,
            best_survival_time = 120,
            best_countdown_score = 50
        });

        return getPlayerRecord();
    }

    public static Records getPlayerRecord()
    {
        // With no saved value, FromJson gets an empty string and gives null, so a zero record is returned.
        return JsonUtility.FromJson<Records>(PlayerPrefs.GetString(RECORD_KEY, string.Empty)) ?? new Records();
    }

    public static void saveRecord(Records records)
    {
        // Save writes PlayerPrefs to storage now instead of waiting for the application to quit.
        PlayerPrefs.SetString(RECORD_KEY, JsonUtility.ToJson(records));
        PlayerPrefs.Save();
    }
}
