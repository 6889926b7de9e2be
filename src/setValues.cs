/*
 * A singleton, created on first access, that keeps flags and counters in memory across scenes:
 * game mode, where the menu was entered from, player life and enemy counts. Nothing here is saved,
 * so all values reset when the app restarts. TotalEnemies resets the round values at level start.
 */
using UnityEngine;

public class setValues 
{
  

    private static setValues instance;
    public bool isFiringStarted;
    public bool isDoneShot;
    public bool isFreeMode;
    public bool startfiring;
    public int gunNo;
    public int Sceneno;
    public int playerLife = 100;
    public bool isGameStart;
    public bool isComeFromGameplay;
    public bool isTouchEnabled;
    public bool isTouchEnded;
    public bool isComeFromNextLevel;
    public int EnemiesCounter;
    public int EnemiesThreshold = -90;

    private setValues() { 
    
    }

    public static setValues Instance {

        get {
            if (instance == null) {
            
                instance = new setValues();
            }

            return instance;
        }
    }

  
}
