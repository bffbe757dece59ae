/*
 * Reads two binary config tables, levels and skins, and keeps each in a field after the first
 * request, so the file is read and parsed only once. Every getter checks its cached field; if it
 * is empty, the getter creates a table object and fills it through Deserialize, using a reader
 * from GetDataReader. GetDataReader wraps the loaded bytes in a memory stream and checks the
 * header first. Init and UnInit do nothing.
 */
using System.Collections.Generic;
using DataBase;
using UnityEngine;

public class BinDataReader : Singleton<BinDataReader>
{
    private DataConfig_LevelConfig _levelConfig;
    private DataConfig_SkinConfig _skinConfig;

    protected override void Init()
    {
    }

    protected override void UnInit()
    {
    }

    /// <summary>
    /// The resource path is "TabtoyDataBaseBin/" followed by the table name. A failed header check
    /// logs a warning and returns null instead of a reader.
    /// </summary>
    private tabtoy.DataReader GetDataReader(string dataConfigName)
    {
        var ms = new System.IO.MemoryStream(ResManager.Instance.LoadDataConfig("TabtoyDataBaseBin/" + dataConfigName));
        ms.Position = 0;
        var reader = new tabtoy.DataReader(ms);
        if (!reader.ReadHeader())
        {
            Debug.LogWarning("#BinDataReader#Combine file corrupted!");
            return null;
        }
        return reader;
    }

    #region DataConfig_LevelConfig

    public LevelConfigDefine GetLevelConfigData(int id)
    {
        // GetLevelConfigList uses the same cache, so whichever method is called first does the
        // loading.
        if (_levelConfig == null)
        {
            _levelConfig = new DataConfig_LevelConfig();
            DataConfig_LevelConfig.Deserialize(_levelConfig, GetDataReader("DataConfig_LevelConfig"));
        }

        return _levelConfig.GetLevelConfigByID(id);
    }

    public List<LevelConfigDefine> GetLevelConfigList()
    {
        if (_levelConfig == null)
        {
            _levelConfig = new DataConfig_LevelConfig();
            DataConfig_LevelConfig.Deserialize(_levelConfig, GetDataReader("DataConfig_LevelConfig"));
        }

        return _levelConfig.LevelConfig;
    }

    #endregion


    #region DataConfig_SkinConfig

    public SkinConfigDefine GetSkinConfigData(int id)
    {
        if (_skinConfig == null)
        {
            _skinConfig = new DataConfig_SkinConfig();
            DataConfig_SkinConfig.Deserialize(_skinConfig, GetDataReader("DataConfig_SkinConfig"));
        }

        // The id is matched against the skin id field.
        return _skinConfig.GetSkinConfigBySkinId(id);
    }

    public List<SkinConfigDefine> GetSkinConfigList()
    {
        if (_skinConfig == null)
        {
            _skinConfig = new DataConfig_SkinConfig();
            DataConfig_SkinConfig.Deserialize(_skinConfig, GetDataReader("DataConfig_SkinConfig"));
        }

        return _skinConfig.SkinConfig;
    }

    #endregion
}
