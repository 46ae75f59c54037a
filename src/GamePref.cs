/*
 * Static wrappers over PlayerPrefs for the best score, the coin balance, four consumable counters
 * and the hand preference. Each setter writes and then saves immediately. The score only rises,
 * the counters clamp at zero, and coins are stored as an EncryptString-encrypted string, with an
 * older plain integer key still read.
 */
using UnityEngine;
using System.Collections;

public static class GamePref
{
    public static string PersistKeyScore = "score";
    public static string PersistKeyInapp = "temphanddata";
    public static string PersistKeyCoin = "Coin";
    public static string PersistKeyShield = "shield";
    public static string PersistKeyHealth = "health";
    public static string PersistKeyFreeze = "freeze";
    public static string PersistKeySA = "superArrow";
    public static string PersistKeyIsLeftHand = "Hand";

	public static void updateScore(int newScore)
	{
	    // Equal or lower scores are ignored; with a best of 120, a new score of 100 leaves 120.
	    if (newScore <= getScore())
			return;

		PlayerPrefs.SetInt(PersistKeyScore, newScore);
		PlayerPrefs.Save();
	}

	public static int getScore()
	{
		return PlayerPrefs.GetInt(PersistKeyScore, 0);
	}

    public static void addCoin(int i){
        // Read-modify-write that clamps at zero, then stores the result as encrypted text; a
        // balance of 30 with i = -50 stores 0. This write creates the encrypted key, so getCoin
        // stops reading the older key afterward.
        PlayerPrefs.SetString (PersistKeyInapp, EncryptString.SimpleEncrypt (Mathf.Max (0, getCoin () + i).ToString ()));
        PlayerPrefs.Save();
    }

    public static int getCoin()
    {
        if (!PlayerPrefs.HasKey (PersistKeyInapp) && !PlayerPrefs.HasKey (PersistKeyCoin)) {
            // When neither key exists, the balance starts at 500 coins.
            return 500;
        }
        string encr = PlayerPrefs.GetString (PersistKeyInapp);
        int c = EncryptString.parseInteger (EncryptString.SimpleDecrypt (encr));
        // With no encrypted value yet, the balance is read from the older plain integer key.
        if (!PlayerPrefs.HasKey (PersistKeyInapp)) {
            //old version
            c = PlayerPrefs.GetInt (PersistKeyCoin, 0);
        }
        return c;
    }

    public static int getShield()
    {
        return PlayerPrefs.GetInt(PersistKeyShield, 0);
    }

    public static void addShield(int i)
    {
        // Same clamp as the other counters: 2 plus -5 stores 0.
        PlayerPrefs.SetInt (PersistKeyShield, Mathf.Max(0, getShield() + i));
        PlayerPrefs.Save();
    }

    public static int getHealth()
    {
        return PlayerPrefs.GetInt(PersistKeyHealth, 0);
    }

    public static void addHealth(int i)
    {
        PlayerPrefs.SetInt (PersistKeyHealth, Mathf.Max(0, getHealth() + i));
        PlayerPrefs.Save();
    }

    public static int getFreeze()
    {
        return PlayerPrefs.GetInt(PersistKeyFreeze, 0);
    }

    public static void addFreeze(int i)
    {
        PlayerPrefs.SetInt (PersistKeyFreeze, Mathf.Max(0, getFreeze() + i));
        PlayerPrefs.Save();
    }

    public static int getSA()
    {
        return PlayerPrefs.GetInt(PersistKeySA, 0);
    }

    public static void addSA(int i)
    {
        PlayerPrefs.SetInt (PersistKeySA, Mathf.Max(0, getSA() + i));
        PlayerPrefs.Save();
    }

    public static bool isLeftHand()
    {
        // Left is stored as 2 and right as 1; a missing key defaults to 2 (left), and any value
        // other than 2 reads as right.
        return PlayerPrefs.GetInt (PersistKeyIsLeftHand, 2) == 2;
    }

    public static void setLeftHand(bool flag)
    {
        PlayerPrefs.SetInt (PersistKeyIsLeftHand, flag ? 2 : 1);
        PlayerPrefs.Save ();
    }
}
