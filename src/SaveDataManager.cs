/*
 * Writes the serialized user profile to disk on a background thread, encrypted with a fixed
 * password, either to the main save or to a separate backup save. Awake registers the component as
 * the shared instance. The static SaveGame_Now calls go through that instance and do nothing when
 * none exists. Each save starts its own thread, and a shared lock keeps two writes from running at
 * once.
 */
using UnityEngine;
using System;
using System.Threading;

public class SaveDataManager : MonoBehaviour {

    /// <summary>
    /// Every save thread shares this lock, so file writes happen one at a time, though waiting
    /// threads take it in no fixed order.
    /// </summary>
    private object locker = new object();

    private const string saveGameKey = "SAVE_GAME_PASSWORD_PLACEHOLDER";

    void Awake()
    {
        instance = this;
    }

    #region Singleton
    //singleton ////////////////////////////////////////////
    private static SaveDataManager instance;

    /// <summary>
    /// Gets the instance. (Singleton).  Watch out! This could return null if no SaveDataManager is attached to a game object in the scene!
    /// </summary>
    /// <returns>The instance.</returns>
    public static SaveDataManager GetInstance()
    {
        return instance;
    }

    #region Static methods
    public static void SaveGame_Now()
    {
        SaveGame_Now(false);
    }

    public static void SaveGame_Now(bool isBackup)
    {
        SaveDataManager temp = GetInstance();
        if (temp != null)
            temp.SaveGame_Locally(isBackup);
    }
    #endregion
    #endregion

    #region Savegame
    //save game

    public void SaveGame_Locally()
    {
        SaveGame_Locally(false);
    }
    public void SaveGame_Locally(bool isbackup)
    {
        try
        {
            string password = saveGameKey;
            string filePath = StaticHelper.SaveFilePath();

            // The profile is turned into bytes later, on the worker thread inside the lock, so it
            // reflects the state when that thread runs rather than when this call was made.
            Thread saveThread = new Thread(new ThreadStart(() => SaveInternal(password, filePath, isbackup)));

            saveThread.Start();
        }
        catch (Exception e)
        {
            // Catches failures that happen while creating or starting the thread; SaveInternal
            // logs its own.
            Debug.LogError(e.ToString());
        }
    }

    private void SaveInternal(string password, string filePath, bool isBackupSave)
    {
        lock(locker)
        {
            try
            {
                // The ES2 path string carries savedGames or savedGamesBackup plus the encryption
                // options, so a backup never overwrites the main save.
                if (!isBackupSave)
                {
                    ES2.Save(StaticHelper.UserProfileToByteArray(), filePath + "savedGames?encrypt=true&password=" + password);
                }
                else
                {
                    ES2.Save(StaticHelper.UserProfileToByteArray(), filePath + "savedGamesBackup?encrypt=true&password=" + password);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }

    #endregion

   
}
