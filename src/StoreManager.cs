/*
 * Keeps the settings, game progress and player base data, loaded by RWData under each class's
 * prefsKey on construction. Save writes all three and SavePositon only the player base data; both
 * then flush to disk through PlayerPrefs.Save.
 */
using UnityEngine;

public class StoreManager
{

    public SettingData settingData;
    public GameData gameData;
    public PlayerBaseData playerBaseData;


    public StoreManager()
    {
        LoadData();
    }

    public void Save() {
        settingData.Save(SettingData.prefsKey);
        gameData.Save(GameData.prefsKey);
        playerBaseData.Save(PlayerBaseData.prefsKey);

        SaveFlush();
    }

    public void SavePositon() {

        playerBaseData.Save(PlayerBaseData.prefsKey);
        SaveFlush();
    }

    /*该区域的函数的主要用于区分不同的平台加载以及保存数据*/
    #region PlatformFunction

    //加载数据
    private void LoadData() {

        settingData = RWData.Load<SettingData>(SettingData.prefsKey);
        gameData = RWData.Load<GameData>(GameData.prefsKey);
        playerBaseData = RWData.Load<PlayerBaseData>(PlayerBaseData.prefsKey);
    }

    //写磁盘
    private void SaveFlush() {
        PlayerPrefs.Save();
    }

    #endregion

}
