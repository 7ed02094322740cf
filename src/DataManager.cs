/*
 * Holds the game's static tables and the player's progress, and writes that progress to an
 * encrypted save file. Start builds runtime copies of the table assets in Resources and clones
 * theme and vehicle entries into mutable lists. It then overlays saved ownership and play stats,
 * writing a fresh file if loading fails. CollectSaveData folds a finished run into the play data
 * and unlocks entries by level. SaveData serializes everything to JSON, encrypts it and overwrites
 * the file, and LoadData matches saved entries back to table entries by m_idx.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class DataManager : MonoSingleton<DataManager>
{
    /// <summary>
    /// The *Table fields are templates; the *List fields below are the copies that receive
    /// ownership changes and get saved.
    /// </summary>
    [HideInInspector]
    public GamePlayData             m_gamePlayDataTable;
    [HideInInspector]
    public List<ThemaData>          m_themaDataTable;
    [HideInInspector]
    public List<VehicleData>        m_vehicleDataTable;
    public List<ObstacleSetData>    m_obstacleSetDataTable;

    public UserData                 m_userData;
    public GamePlayData             m_gamePlayData;
    public List<ThemaData>          m_ThemaDataList;
    public List<VehicleData>        m_VehicleDataList;

    void Start()
    {
        // Order matters: InitData clones the tables built here, and LoadData writes saved
        // ownership onto those clones.
        InitTableData();
        InitData();

        // Any failure in reading, decrypting or parsing falls back to writing the freshly
        // initialized defaults, replacing the existing file.
        if (!LoadData())
            SaveData();
    }

    /// <summary>
    /// 테이블 불러오기.
    /// </summary>
    public void InitTableData()
    {
        m_gamePlayDataTable = new GamePlayData();
        m_themaDataTable    = new List<ThemaData>();
        m_vehicleDataTable = new List<VehicleData>();
        m_obstacleSetDataTable = new List<ObstacleSetData>();

        ThemaData[]     allThemaData    = Resources.LoadAll<ThemaData>("ThemaDataTable");
        VehicleData[]   allVehicleData  = Resources.LoadAll<VehicleData>("VehicleDataTable");
        ObstacleSetData[]    allObstacleSetData = Resources.LoadAll<ObstacleSetData>("ObstacleSetTable");

        

        // On this path all tables stay empty; the obstacle set array is not part of the check.
        if (null == allThemaData || null == allVehicleData)
        {
            return;
        }

        for (int i = 0; i < allThemaData.Length; ++i)
        {
            // Copying into a new instance keeps runtime changes off the loaded asset.
            ThemaData data = ScriptableObject.CreateInstance<ThemaData>();
            data.CopyData(allThemaData[i]);
            // The texture reference copied by CopyData is replaced by the texture found at the
            // asset's path.
            data.m_uiTex = Resources.Load<Texture>(allThemaData[i].m_uiTexPath);
            m_themaDataTable.Add(data);
        }
        // Orders entries by ascending m_idx; entries with equal m_idx compare as 0 and may land in
        // either order.
        m_themaDataTable.Sort(delegate (ThemaData A, ThemaData B)
        {
            if (A.m_idx > B.m_idx)
                return 1;
            else if (A.m_idx < B.m_idx)
                return -1;
            else
                return 0;
        });

        for (int i = 0; i < allVehicleData.Length; ++i)
        {
            VehicleData data = ScriptableObject.CreateInstance<VehicleData>();
            data.CopyData(allVehicleData[i]);
            data.m_uiTex = Resources.Load<Texture>(allVehicleData[i].m_uiTexPath);
            m_vehicleDataTable.Add(data);
        }
        m_vehicleDataTable.Sort(delegate (VehicleData A, VehicleData B)
        {
            if (A.m_idx > B.m_idx)
                return 1;
            else if (A.m_idx < B.m_idx)
                return -1;
            else
                return 0;
        });


        for (int i = 0; i < allObstacleSetData.Length; ++i)
        {
            ObstacleSetData data = ScriptableObject.CreateInstance<ObstacleSetData>();
            data.CopyData(allObstacleSetData[i]);
            m_obstacleSetDataTable.Add(data);
        }
    }

    /// <summary>
    /// 세이브 불러오기.
    /// </summary>
    public void InitData()
    {
        // Discards earlier progress, so the lists hold table defaults until LoadData overlays the
        // save.
        m_userData          = new UserData();
        m_gamePlayData      = new GamePlayData();
        m_ThemaDataList     = new List<ThemaData>();
        m_VehicleDataList   = new List<VehicleData>();
        foreach (ThemaData themaData in m_themaDataTable)
        {
            ThemaData data = ScriptableObject.CreateInstance<ThemaData>();
            data.CopyData(themaData);
            m_ThemaDataList.Add(data);
        }

        foreach (VehicleData vehicleData in m_vehicleDataTable)
        {
            VehicleData data = ScriptableObject.CreateInstance<VehicleData>();
            data.CopyData(vehicleData);
            m_VehicleDataList.Add(data);
        }
    }

    private void InputArrayToList<T>(T[] data, ref List<T> data2) where T : class
    {          
        // A null source or target makes this a no-op; otherwise items are appended, never
        // replaced.
        if (null == data || null == data2)
            return;

        for (int i = 0; i < data.Length; i++)
        {
            data2.Add(data[i]);
        }
    }          

    /// <summary>
    /// 세이브 데이타 저장.
    /// </summary>
    public bool SaveData()
    {
        try
        {
            // Only index and ownership are stored per theme and vehicle; all other fields come
            // from the tables on load.
            SaveData save = new SaveData();
            save.m_gamePlayData = m_gamePlayData;
            foreach(ThemaData data in m_ThemaDataList)
            {
                ThemaSaveData saveData = new ThemaSaveData();
                saveData.SetData(data);
                save.m_ThemaDataList.Add(saveData);
            }
                
            foreach (VehicleData data in m_VehicleDataList)
            {
                VehicleSaveData saveData = new VehicleSaveData();
                saveData.SetData(data);
                save.m_VehicleDataList.Add(saveData);
            }

            // Null fields are left out of the JSON, and on load any missing field keeps the
            // default set in GamePlayData.
            string strData = Newtonsoft.Json.JsonConvert.SerializeObject(save, new Newtonsoft.Json.JsonSerializerSettings()
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            });

            // LoadData must set the same key, or the file cannot be decrypted.
            RushBike_Library.Crypto.AES256 aes256 = new RushBike_Library.Crypto.AES256();
            aes256.key = "SAVE_DATA_ENCRYPTION_KEY_PLACEHOLDER";
            byte[] byteBuffer = System.Text.Encoding.UTF8.GetBytes(strData);
            byte[] encrypt256Bytes = aes256.AESEncrypt(byteBuffer);

            // FileMode.Create truncates an existing file, so each save fully replaces the previous
            // one.
            FileStream fs = File.Open(Application.persistentDataPath + "/D_001.dat", FileMode.Create);
            fs.Write(encrypt256Bytes, 0, encrypt256Bytes.Length);

            fs.Close();

            return true;
        }catch(System.Exception)
        {
            return false;
        }
        
    }

    /// <summary>
    /// 세이브 데이타 불러오기.
    /// </summary>
    public bool LoadData()
    {
        try
        {
            FileStream fs;
            // On first run, OpenOrCreate makes an empty file. The empty case then saves the
            // current defaults and reopens the file, so the first load reads back that fresh
            // state.
            fs = File.Open(Application.persistentDataPath + "/D_001.dat", FileMode.OpenOrCreate);
            if(fs.Length == 0)
            {
                //file is empty
                fs.Close();
                SaveData();
                fs = File.Open(Application.persistentDataPath + "/D_001.dat", FileMode.Open);
            }

            byte[] strData = new byte[fs.Length];
            fs.Read(strData, 0, strData.Length);

            fs.Close();

            RushBike_Library.Crypto.AES256 aes256 = new RushBike_Library.Crypto.AES256();
            aes256.key = "SAVE_DATA_ENCRYPTION_KEY_PLACEHOLDER";
            byte[] recoveryData = aes256.AESDecrypt(strData);

            string str_recoveryData = System.Text.Encoding.UTF8.GetString(recoveryData);

            SaveData data = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveData>(str_recoveryData, new Newtonsoft.Json.JsonSerializerSettings()
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            });            

            

            // A saved entry whose m_idx matches no table entry is skipped, and a table entry
            // missing from the save keeps its defaults. This lets the tables gain entries without
            // breaking older saves.
            foreach (ThemaSaveData saveData in data.m_ThemaDataList)
            {
                for (int i = 0; i < m_ThemaDataList.Count; i++)
                {
                    if(saveData.m_idx == m_ThemaDataList[i].m_idx)
                    {
                        m_ThemaDataList[i].SetSaveData(saveData);
                        break;
                    }
                }
            }

            foreach (VehicleSaveData saveData in data.m_VehicleDataList)
            {
                for (int i = 0; i < m_VehicleDataList.Count; i++)
                {
                    if (saveData.m_idx == m_VehicleDataList[i].m_idx)
                    {
                        m_VehicleDataList[i].SetSaveData(saveData);
                        break;
                    }
                }
            }
            
            // Play data is replaced wholesale by the saved object, not merged.
            m_gamePlayData = data.m_gamePlayData;

            // From level 3 on, the review flag is cleared on every load.
            if (m_gamePlayData.m_level >= 3)
                m_gamePlayData.m_isReview = false;

            return true;
        }catch(System.Exception)
        {
            return false;
        }
        
    }

    /// <summary>
    /// 게임 종료시 저장 데이타 처리.
    /// </summary>
    public void CollectSaveData()
    {
        //최고기록 측정      

        GameManager gmInst = GameManager.Instance;
        // A zero score leaves every score field alone and reports nothing. With a best of 900, a
        // run of 1200 sets best and last to 1200; a run of 500 sets only last to 500.
        if(gmInst.m_IngameScore > 0)
        {
            // A new best also becomes the last score; the best score is reported either way.
            if (DataManager.Instance.m_gamePlayData.m_bestScore < gmInst.m_IngameScore)
            {
                DataManager.Instance.m_gamePlayData.m_bestScore = gmInst.m_IngameScore;
                DataManager.Instance.m_gamePlayData.m_lastScore = gmInst.m_IngameScore;
            }
            else
            {                
                DataManager.Instance.m_gamePlayData.m_lastScore = gmInst.m_IngameScore;
            }
            // The best score is reported after every positive run, even when it did not change.
            SocialManager.Instance.m_social.ReportScore(DataManager.Instance.m_gamePlayData.m_bestScore);
            DataManager.Instance.m_gamePlayData.m_totalScore += gmInst.m_IngameScore;
        }
        
        // Drive time follows the same best/last rule as score, but it is not reported.
        if (gmInst.m_timeRecord > 0f)
        {
            if(DataManager.Instance.m_gamePlayData.m_bestDriveTime < gmInst.m_timeRecord)
            {
                DataManager.Instance.m_gamePlayData.m_bestDriveTime = gmInst.m_timeRecord;
                DataManager.Instance.m_gamePlayData.m_lastDriveTime = gmInst.m_timeRecord;
            }                
            else
                DataManager.Instance.m_gamePlayData.m_lastDriveTime = gmInst.m_timeRecord;

            DataManager.Instance.m_gamePlayData.m_totalDriveTime += gmInst.m_timeRecord;
        }
        

        //레벨 경험치 계산
        GameFormula.CalcLevel(ref DataManager.Instance.m_gamePlayData.m_level,
                              ref DataManager.Instance.m_gamePlayData.m_curExp,
                              ref DataManager.Instance.m_gamePlayData.m_levelExp,
                              gmInst.m_getExp);

        //레벨에 의한 히어로 & 테마 해제

        for (int i = 0; i < m_VehicleDataList.Count; ++i)
        {
            // Unlocking only ever sets flags to true, so nothing is relocked. Nothing here writes
            // the file, so SaveData must run for the results to persist.
            if (DataManager.Instance.m_gamePlayData.m_level >= m_VehicleDataList[i].m_levelCondition)
            {
                DataManager.Instance.m_VehicleDataList[i].m_isGetVehicle = true;
            }
        }

        for (int i = 0; i < m_ThemaDataList.Count; ++i)
        {
            if(DataManager.Instance.m_gamePlayData.m_level >= m_ThemaDataList[i].m_levelCondition)
            {
                DataManager.Instance.m_ThemaDataList[i].m_isGetThema = true;
            }
        }
    }

    /// <summary>
    /// Counts the themes currently owned in the runtime list.
    /// </summary>
    public int GetActiveThemaCount()
    {
        int cnt = 0;
        for (int i = 0; i < m_ThemaDataList.Count; i++)
        {
            if (m_ThemaDataList[i].m_isGetThema)
                cnt++;
        }
        return cnt;
    }

    public int GetActiveVehicleCount()
    {
        int cnt = 0;
        for (int i = 0; i < m_VehicleDataList.Count; i++)
        {
            if (m_VehicleDataList[i].m_isGetVehicle)
                cnt++;
        }
        return cnt;
    }

    

} //DataManager

/// <summary>
/// Root object of the JSON save file.
/// </summary>
[System.Serializable]
public class SaveData
{
    public GamePlayData         m_gamePlayData;
    public List<ThemaSaveData>  m_ThemaDataList      = new List<ThemaSaveData>();
    public List<VehicleSaveData> m_VehicleDataList = new List<VehicleSaveData>();

}

#region 유저정보
[System.Serializable]
public class UserData
{
    public string   m_gameVer;

}

/// <summary>
/// These initial values apply to a new player and to any field absent from a loaded save.
/// </summary>
[System.Serializable]
public class GamePlayData
{            
    public int   m_curExp;
    public int   m_level = 1;
    public int   m_levelExp = 80;
    public int   m_gamePlayCount;
    public int   m_lastScore;
    public int   m_bestScore;
    public int   m_totalScore;
    public bool  m_isBGM = true;
    public bool  m_isSE = true;
    public bool  m_isTutorial = true;
    public bool  m_isReview = true;
    public float m_lastDriveTime;
    public float m_bestDriveTime;
    public float m_totalDriveTime;

    public int   m_curThemaIDX;
    public int   m_curVehicleIDX;

    public int   m_haveThemaCount;
    public int   m_haveVehicleCount;
}


#endregion
