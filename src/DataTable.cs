/*
 * Declares the game's enums and the records shared by the data tables and the save file. Theme,
 * vehicle and obstacle-set records are ScriptableObject assets loaded as tables. The small save
 * classes carry only an index and an ownership flag to and from the file, and SetSaveData copies
 * those two fields back onto a runtime record.
 */
using UnityEngine;
using System.Collections.Generic;

#region 디파인
public enum RoadDifficulty
{
    Easy,       // 쉬움
    Normal,     // 보통
    Hard,       // 어려움
    Extreme,    // 매우 어려움
}

/// <summary>
/// Each value is cast to a scene build index when loading, so the order must match the build
/// settings.
/// </summary>
public enum E_Scene
{
    Logo,
    Intro,
    InGame,
}

public enum E_PlayerState
{
    None,
    Alive,
    Die,
}

public enum E_PlayerPos
{
    Left,
    Right,
}

public enum EndRaceType
{
    HOME,
    CLEAR,
    EXP,
}

public enum LobbyMenuType
{
    Start,
    Thema,
    Vehicle,
    Record,
    Option,
}

public enum AchievementResult
{
    Success,
    Fail,
}

public enum ObstacleType
{
    Blank,
    Fence,
    DownFence,
    Score,
}

public enum RoadLinePosType
{
    Left,
    Right,
}

public enum SoundType
{
    Bgm,
    SE,
}

public enum SoundPlayType
{
    Full,
    Cut,
}
#endregion 디파인

#region 게임데이터

/// <summary>
/// Only these two fields are persisted per vehicle; on load, m_idx is matched against the table
/// records.
/// </summary>
[System.Serializable]
public class VehicleSaveData
{
    public int m_idx;
    public bool m_isGetVehicle;

    public void SetData(VehicleData data)
    {
        m_idx = data.m_idx;
        m_isGetVehicle = data.m_isGetVehicle;
    }
}

[System.Serializable]
public class ThemaSaveData
{
    public int m_idx;
    public bool m_isGetThema;

    public void SetData(ThemaData data)
    {
        m_idx = data.m_idx;
        m_isGetThema = data.m_isGetThema;
    }
}

/// <summary>
/// 테마 데이터.
/// </summary>
[System.Serializable]
public class ThemaData : ScriptableObject
{
    public int m_idx;               //번호
    public bool m_isGetThema;       //소유여부

    public string m_resPath;        //리소스 경로.

    public string m_uiTexPath;      //텍스쳐 경로.
    [HideInInspector]
    public Texture m_uiTex;         //텍스쳐 오브젝트.

    public int m_levelCondition;    //레벨 해금 조건.
    public int m_scoreCondition;    //점수 해금 조건.
    public int m_driveDisCondition; //주행 거리 해금 조건.

    /// <summary>
    /// Overwrites only index and ownership; the rest of the record keeps its table values.
    /// </summary>
    public void SetSaveData(ThemaSaveData data)
    {
        m_idx = data.m_idx;
        m_isGetThema = data.m_isGetThema;
    }

    public void CopyData(ThemaData data)
    {
        m_idx = data.m_idx;
        m_isGetThema = data.m_isGetThema;
        m_resPath = data.m_resPath;
        m_levelCondition = data.m_levelCondition;
        m_scoreCondition = data.m_scoreCondition;
        m_driveDisCondition = data.m_driveDisCondition;
        m_uiTexPath = data.m_uiTexPath;
        // The texture is shared by reference, not duplicated.
        m_uiTex = data.m_uiTex;
    }
}



/// <summary>
/// 차량 데이터.
/// </summary>
[System.Serializable]
public class VehicleData : ScriptableObject
{
    public int m_idx;               //번호
    public bool m_isGetVehicle;     //소유여부

    public string m_resPath;        //리소스 경로.            

    public string m_uiTexPath;      //텍스쳐 경로.
    [HideInInspector]
    public Texture    m_uiTex;          //텍스쳐 오브젝트.

    public int m_levelCondition;    //레벨 해금 조건.
    public int m_scoreCondition;    //점수 해금 조건.
    public int m_driveDisCondition; //주행 거리 해금 조건.

    public float m_turnSpeed = 1;


    public void SetSaveData(VehicleSaveData data)
    {
        m_idx = data.m_idx;
        m_isGetVehicle = data.m_isGetVehicle;
    }

    public void CopyData(VehicleData data)
    {
        m_idx = data.m_idx;
        m_isGetVehicle = data.m_isGetVehicle;
        m_resPath = data.m_resPath;
        m_levelCondition = data.m_levelCondition;
        m_scoreCondition = data.m_scoreCondition;
        m_driveDisCondition = data.m_driveDisCondition;
        m_uiTexPath = data.m_uiTexPath;
        m_uiTex = data.m_uiTex;
        m_turnSpeed = data.m_turnSpeed;
    }
}


#endregion 게임

/// <summary>
/// 장애물 데이터 테이블.
/// </summary>
[System.Serializable]
public class ObstacleSetData : ScriptableObject
{
    public int                  m_idx;              // 번호
    public RoadDifficulty       m_diffculty;        // 난이도
    public float                m_interVal;         // 선딜(그룹과 그룹의 간격)
    public float                m_totalDistance;    // 전체 거리 (레벨 디자인시 참조)
    public List<ObstacleType>   m_line1;            // 첫번째 라인
    public List<ObstacleType>   m_line2;            // 두 번째 라인

    public void CopyData(ObstacleSetData data)
    {
        m_idx = data.m_idx;
        m_diffculty = data.m_diffculty;
        m_interVal = data.m_interVal;
        m_totalDistance = data.m_totalDistance;
        // Fresh lists are built so edits to a copy's lines never reach the source asset; both
        // source lists must be non-null.
        m_line1 = new List<ObstacleType>();
        m_line2 = new List<ObstacleType>();

        foreach (ObstacleType type in data.m_line1)
        {
            m_line1.Add(type);
        }

        foreach(ObstacleType type in data.m_line2)
        {
            m_line2.Add(type);
        }
    }
}
