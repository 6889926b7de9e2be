/*
 * A singleton, created on first access, that loads player progress from PlayerPrefs: coins, level,
 * score, the rate-prompt counter and unlock values. Every property setter calls Save, which
 * rewrites all six keys and flushes PlayerPrefs to disk. Each single change therefore costs a full
 * save, and the cached values always match what is stored.
 */
using UnityEngine;

public class Preferences
{
    private static Preferences _instance;

    //int attributes
    private int _score;
    private int _coins;
    private int _level = 1;
    /// <summary>
    /// Load overwrites these initializers; when the rateUs key is missing it gives 0, not 1.
    /// </summary>
    private int _rateUs = 1;
    private int _levelUnlock = 1;
    private int _successUnlockGun = 1;
  


    private Preferences()
    {
        Load();
    }

    public static Preferences Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Preferences();
            }
            return _instance;
        }
    }

    private void Load()
    {
        _coins = PlayerPrefs.GetInt("Coin", 0);
        _level = PlayerPrefs.GetInt("level", 1);
      
        _score = PlayerPrefs.GetInt("score", 0);
        _rateUs = PlayerPrefs.GetInt("rateUs", 0);
        _levelUnlock = PlayerPrefs.GetInt("levelUnlock", 1);
        _successUnlockGun = PlayerPrefs.GetInt("SuccessUnlock", 1);

    }

    private void Save()
    {
        PlayerPrefs.SetInt("Coin", _coins);
       PlayerPrefs.SetInt("level", _level);
        PlayerPrefs.SetInt("score", _score);
        PlayerPrefs.SetInt("rateUs", _rateUs);
        PlayerPrefs.SetInt("levelUnlock", _levelUnlock);
        PlayerPrefs.SetInt("SuccessUnlock", _successUnlockGun);

        PlayerPrefs.Save();
    }

    public void Reset()
    {
        // DeleteAll removes every PlayerPrefs key, including the ad-removal purchase flag, and
        // Load then refills the cache with defaults.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Load();
    }

    public int Level
    {
        get { return _level; }
        set
        {
            _level = value;
            Save();
        }
    }

    public int Score
    {
        get { return _score; }
        set
        {
            _score = value;
            Save();
        }
    }
    public int RateUs
    {
        get { return _rateUs; }
        set
        {
            _rateUs = value;
            Save();
        }
    }
    public int LevelUnlock
    {
        get { return _levelUnlock; }
        set
        {
            _levelUnlock = value;
            Save();
        }
    }
    /// <summary>
    /// LevelCoins and UnlockLevel store under the keys "Coin" and "SuccessUnlock".
    /// </summary>
    public int LevelCoins
    {
        get { return _coins; }
        set
        {
            _coins = value;
            Save();
        }
    }
    public int UnlockLevel
    {
        get { return _successUnlockGun; }
        set
        {
            _successUnlockGun = value;
            Save();
        }
    }
}
