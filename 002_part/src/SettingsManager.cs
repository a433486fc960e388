/*
 * Keeps a single persistent settings holder: a later copy destroys itself in Awake. The first copy
 * loads SavedSettings from disk and repairs near-zero movement positions. SaveSettings writes the
 * current settings to a file in the save folder and logs success or failure.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour
{
    public static SettingsManager Global; ////This is a Singleton, of course.

    [Header("Saved Settings")]
    public SavedSettings savedSettings = new SavedSettings();

    private void Awake()
    {
        if(Global)
        {
            Destroy(gameObject);
            return;
        }

        // DontDestroyOnLoad only applies to root objects, so the manager is detached first.
        transform.parent = null;
        Global = this;
        DontDestroyOnLoad(gameObject);
        
        DataLocation dataLocation = DataLocation.Disk;
        savedSettings = FileLoader.GetSavedSettings(dataLocation);

        // A stored X or Y below 0.01, such as 0, falls back to 0.18 or 0.25.
        if(savedSettings.mobileStaticMovementPositionX < 0.01f)
            savedSettings.mobileStaticMovementPositionX = 0.18f;
        if(savedSettings.mobileStaticMovementPositionY < 0.01f)
            savedSettings.mobileStaticMovementPositionY = 0.25f;
    }

    public void SaveSettings()
    {
        bool useLocalFiles = true;
        if(useLocalFiles == true)
        {
            // The file name joins SavedSettings, SaveLoad.FileExtension and a fixed suffix with
            // dots, under GameSaver's save folder.
            string fullPath = GameSaver.GetSavePath() + "/" + "SavedSettings" + "." + SaveLoad.FileExtension + ".tallowmere";
            bool saved = SaveLoad.SaveFile(fullPath, savedSettings);
            if(saved == true)
                Debug.Log("SavedSettings written to: " + fullPath);
            else
                Debug.LogWarning("Failed to write SavedSettings.");
        }
    }
}
