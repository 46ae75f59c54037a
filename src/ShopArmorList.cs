/*
 * Holds the fixed list of timed hats and picks which one is worn. Each Armor stores its purchase
 * moment in PlayerPrefs through ArmorPref. getUsedTime turns that moment into elapsed seconds, and
 * a hat counts as usable while this is under its expiryTime. getCurrentArmor prefers the stored
 * choice. When that has expired, it falls back to the priciest hat still usable.
 */
using System.Linq;
using UnityEngine;

public static class ShopArmorList
{
    static string currentKey = "currentArmor";
    static Armor[] m_Armors;

    public static Armor[] armors
    {
        get
        {
            // Built on first access and then shared, so every caller sees the same Armor
            // instances; the shop relies on this for IndexOf lookups.
            if (m_Armors == null) m_Armors = new Armor[]
            {
                new Armor()
                {
                    path = "none",
                    name = "No hat",
                    healthPercentage = 0,
                    expiryTime = float.MaxValue,
                    price = 0
                },
                new Armor()
                {
                    path = "santa",
                    name = "Santa",
                    healthPercentage = 10,
                    expiryTime = 129600,
                    price = 5000
                },
                new Armor()
                {
                    path = "xcap",
                    name = "x Cap",
                    healthPercentage = 12,
                    expiryTime = 129600,
                    price = 8000
                },
                new Armor()
                {
                    path = "witch",
                    name = "Witch",
                    healthPercentage = 15,
                    expiryTime = 129600,
                    price = 11000
                },
            };
            return m_Armors;
        }
    }

    public static Armor getCurrentArmor()
    {
        int i = PlayerPrefs.GetInt(currentKey, 0);
        // Index 0 or an out-of-range value falls straight back to the free entry.
        if (i <= 0 || i >= armors.Length)
            return armors[0];
        if (armors[i].armorpref.getUsedTime() < armors[i].expiryTime)
            return armors[i];

        // Falls back only when the stored hat has expired; the stored index itself is left
        // unchanged.
        var array = armors.Where(a => a.armorpref.getUsedTime() < a.expiryTime).ToArray();
        if (array.Length != 0)
        {
            // Highest price wins; because the free entry is always usable, the array is never
            // empty in practice.
            return array.OrderBy(a => a.price).Last();
        }

        return armors[0];
    }

    public static void setCurrentArmor(int i)
    {
        PlayerPrefs.SetInt(currentKey, i);
        PlayerPrefs.Save();
    }

    public class Armor
    {
        public string path;
        public string name;
        public float healthPercentage;
        public float expiryTime;
        public int price;

        private ArmorPref m_ArmorPref;

        public ArmorPref armorpref
        {
            get
            {
                if (m_ArmorPref == null)
                    m_ArmorPref = new ArmorPref(path + "pref");
                return m_ArmorPref;
            }
        }

        public Sprite getImage()
        {
            return Resources.Load<Sprite>("armor_" + path + "_image");
        }

        public StickmanArcherCharacter prefab()
        {
            return Resources.Load<StickmanArcherCharacter>("Stickman_" + path);
        }
    }

    public class ArmorPref
    {
        private string key;

        public ArmorPref(string key)
        {
            this.key = key;
        }

        public float getBuyTime()
        {
            // Ticks / 10000 gives milliseconds, because a tick is 100 ns.
            long now = System.DateTime.Now.Ticks/10000;
            float value = long.Parse(PlayerPrefs.GetString(key, "-1"))/1000f;
            return value;
        }

        public float getUsedTime()
        {
            long now = System.DateTime.Now.Ticks/10000;
            // Never bought gives now - (-1), a very large value, so paid hats count as expired
            // while the free one stays valid. A purchase time in the future gives a negative value
            // and is treated as expired.
            long a = now - long.Parse(PlayerPrefs.GetString(key, "-1"));
            if (a < 0) return float.MaxValue;
            return (float)(a/1000f);
        }

        public void buy()
        {
            long now = System.DateTime.Now.Ticks/10000;
            PlayerPrefs.SetString(key, now.ToString());
            PlayerPrefs.Save();
        }
    }
}
