/*
 * Stores booleans in PlayerPrefs as 1 or 0; any other stored value reads as false.
 */
using UnityEngine;



public class PlayerPrefsX

{

    public static void SetBool(string name, bool booleanValue)

    {

        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);

    }



    public static bool GetBool(string name)

    {

        return PlayerPrefs.GetInt(name) == 1 ? true : false;

    }



    public static bool GetBool(string name, bool defaultValue)

    {

        // A missing key returns defaultValue, where the one-argument overload would return false.
        if (PlayerPrefs.HasKey(name))

        {

            return GetBool(name);

        }



        return defaultValue;

    }
 }
