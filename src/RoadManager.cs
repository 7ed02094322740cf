/// --------------------------------------------------
/// @file RoadManager.cs
/// @brief Road 정보 등을 가지고 있는 매니저
/// --------------------------------------------------

using System.Collections.Generic;
using UnityEngine;

/// @brief 도로 매니저
public class RoadManager : MonoSingleton<RoadManager>
{
    #region Member Variables
    GameManager m_GM = null; /// < GameManager class
    PlayerGuide m_playerGuide = null; /// < PlayerGuide class
    [HideInInspector]
    public new Transform m_transform = null; /// < 해당 class transform

    public List<Obstacle> m_obstaclePrefabs = null; /// < 방해물 프리팹 리스트

    [SerializeField]
    Material m_mainRoadMat = null; /// < 도로 메테리얼
    [SerializeField]
    Road m_curRoad = null; /// < 현재 도로

    Dictionary<ObstacleType, List<Obstacle>> m_obstaclePool = new Dictionary<ObstacleType, List<Obstacle>>(); /// < 방해물 풀 링
    #endregion Member Variables

    #region Getter
    /// @brief 메테리얼 가져오기
    public Material MainRoadMat {  get { return m_mainRoadMat; } }
    
    /// @brief 현재 도로 가져오기
    public Road CurRoad { get { return m_curRoad; } }
    #endregion Getter

    /// @brief 초기화 함수
    public void Start()
    {
        // If any of these three references is unassigned, Start returns here, so the pool is never
        // filled and the cached references stay null.
        if(m_obstaclePrefabs == null)  return;
        if(m_curRoad == null)  return;
        if(m_mainRoadMat == null)  return;

        // The player guide is read from GameManager, so GameManager.Instance must already have its
        // m_playerGuide set when this Start runs.
        m_GM = GameManager.Instance;
        m_playerGuide = m_GM.m_playerGuide;

        // The transform is cached before InitObstaclePool because every pooled obstacle is
        // parented to it.
        m_transform = transform;
        m_curRoad.gameObject.SetActive(false);

        InitObstaclePool();
    }

    /// @brief 초기상태로 리셋
    public void ResetRoad()
    {
        // The road resets first, then every pooled obstacle is deactivated and returned to the
        // manager's origin.
        m_curRoad.ResetRoad();

        ResetObstaclePool();
    }

    /// @brief 도로 방해물 설정
    public void CreateRoadObstacle(float pos, float pos2, float offset, RoadDifficulty difficulty = RoadDifficulty.Easy)
    {
        // pos and pos2 must both lie in 0–1; the obstacles are placed between pos (pushed forward
        // by offset) and pos2.
        if(!m_curRoad) return;
        if( pos > 1f || pos < 0 ) return;
        if (pos2 > 1f || pos2 < 0) return;

        List<ObstacleSetData> ObsSetData=null;              
            ObsSetData = DataManager.Instance.m_obstacleSetDataTable;


        // The first placement point is pos moved forward by offset units of distance; if that
        // passes the spline's end, nothing is placed.
        float lastTime = CalcOffset(pos, offset);
        if(lastTime > 1f) return;

        float t = lastTime;

        List<ObstacleSetData> condSetDataList = new List<ObstacleSetData>();

        #region Add Obstacle set
        // Only sets matching the requested difficulty are kept, so the table needs at least one
        // set of that difficulty, or Random.Range(0, 0) returns 0 and indexing the empty list
        // throws.
        if(difficulty == RoadDifficulty.Easy)
        {
            for(int i = 0; i < ObsSetData.Count; ++i)
            {
                if(ObsSetData[i].m_diffculty == RoadDifficulty.Easy)
                {
                    condSetDataList.Add(ObsSetData[i]);
                }
            }
        }
        else if(difficulty == RoadDifficulty.Normal)
        {
            for(int i = 0; i < ObsSetData.Count; ++i)
            {
                if(ObsSetData[i].m_diffculty == RoadDifficulty.Normal)
                {
                    condSetDataList.Add(ObsSetData[i]);
                }
            }
        }
        else if(difficulty == RoadDifficulty.Hard)
        {
            for(int i = 0; i < ObsSetData.Count; ++i)
            {
                if(ObsSetData[i].m_diffculty == RoadDifficulty.Hard)
                {
                    condSetDataList.Add(ObsSetData[i]);
                }
            }
        }
        #endregion Add Obstacle set

        // defOffset is the parameter step for 8 units of distance at the spline's start, used as a
        // margin so rows stop one step short of pos2.
        float defOffset = CalcOffset(0f, 8f);

        // 안전을 위해서 조금 뺌
        while (t + defOffset <= pos2)
        {
            // Each pass picks a random set and lays its rows in order; indexing m_line2 with the
            // same i requires it to have at least as many entries as m_line1.
            int rd = Random.Range(0, condSetDataList.Count);
            for(int i = 0; i < condSetDataList[rd].m_line1.Count; ++i)
            {
                if(t + defOffset >= pos2) break;

                // Both lanes of a row start from the same t; t keeps the value left by the right
                // lane, so that lane's step moves the next row forward.
                float tBeginSet = t;
                CreatyByType(condSetDataList[rd].m_line1[i], RoadLinePosType.Left, ref t);
                t = tBeginSet;
                CreatyByType(condSetDataList[rd].m_line2[i], RoadLinePosType.Right, ref t);
            }
        }

        condSetDataList.Clear();
        condSetDataList = null;
    }

    private float CalcOffset( float pos, float offset )
    {
        float localPos = pos;

        // Dividing a distance by this scaled velocity turns it into a step in the 0–1 parameter;
        // for example, a velocity magnitude of 4 with CurveCount 5 gives 20, so an offset of 8
        // adds 0.4.
        float velocity = m_curRoad.Spline.GetVelocity( localPos ).magnitude;
        velocity *= m_curRoad.Spline.CurveCount;
        localPos += offset / velocity;

        return localPos;
    }

    private void CreatyByType( ObstacleType obType, RoadLinePosType posType, ref float t )
    {
        // A Blank entry only moves t forward by the same 8-unit step used for placed obstacles,
        // leaving an empty slot in that lane.
        if(obType == ObstacleType.Blank)
        {
            float velocity = m_curRoad.Spline.GetVelocity(t).magnitude;
            velocity *= m_curRoad.Spline.CurveCount;
            t += 8f / velocity;
        }
        else if(obType == ObstacleType.Fence)
        {
            // Fence and Score go to the left or right lane at ±1.5 sideways, while DownFence is
            // centred whatever lane it comes from.
            if(posType == RoadLinePosType.Left)
            {
                CreateObstacle(ObstacleType.Fence, ref t, Vector3.right * -1.5f);
            }
            else if(posType == RoadLinePosType.Right)
            {
                CreateObstacle(ObstacleType.Fence, ref t, Vector3.right * 1.5f);
            }
        }
        else if(obType == ObstacleType.DownFence)
        {
            CreateObstacle(ObstacleType.DownFence, ref t, Vector3.zero);
        }
        else if(obType == ObstacleType.Score)
        {
            if(posType == RoadLinePosType.Left)
            {
                CreateObstacle(ObstacleType.Score, ref t, Vector3.right * -1.5f);
            }
            else if(posType == RoadLinePosType.Right)
            {
                CreateObstacle(ObstacleType.Score, ref t, Vector3.right * 1.5f);
            }
        }
    }

    private void CreateObstacle( ObstacleType type, ref float t, Vector3 offset )
    {
        // t moves forward before placing, so each obstacle sits one 8-unit step past the previous
        // position.
        float velocity = m_curRoad.Spline.GetVelocity( t ).magnitude;
        velocity *= m_curRoad.Spline.CurveCount;
        t += 8f / velocity;

        // Past the end of the spline nothing is placed, but the caller's t still keeps the
        // advanced value.
        if( t > 1f ) return;

        Vector3 position = m_curRoad.Spline.GetPoint( t );
        Vector3 direction = m_curRoad.Spline.GetDirection( t );
        float twist = m_curRoad.Spline.GetTwist( t );

        // If every pooled object of this type is active, the search returns null and the slot
        // stays empty.
        Obstacle obj = SearchObstaclePool( type, false );
        if(!obj) return;

        // The spline position is stored so RemovePoolRange can later find this obstacle by its
        // range.
        obj.m_splinePos = t;
        obj.m_transform.position = position;
        // LookAt points the object along the spline, RotateAround applies the road's twist about
        // that axis, and Translate then shifts it sideways in its own rotated frame.
        obj.m_transform.LookAt( position + direction );
        obj.m_transform.RotateAround( position, direction, twist );
        obj.m_transform.Translate( offset );
        obj.gameObject.SetActive(true);
    }

    private void InitObstaclePool()
    {
        // The pool holds 150 Score and 100 each of Fence and DownFence; other types get no entry,
        // and two prefabs of the same type would make Dictionary.Add throw.
        for( int i = 0; i < m_obstaclePrefabs.Count; ++i )
        {
            switch( m_obstaclePrefabs[i].m_obstacleType )
            {
            case ObstacleType.Score:
                m_obstaclePool.Add(m_obstaclePrefabs[i].m_obstacleType, new List<Obstacle>());
                for(int k = 0; k < 150; ++k)
                {
                    InstantiateObstacle(m_obstaclePrefabs[i], ObstacleType.Score);
                }
                break;

            case ObstacleType.Fence:
                m_obstaclePool.Add(m_obstaclePrefabs[ i ].m_obstacleType, new List<Obstacle>() );
                for( int k = 0; k < 100; ++k )
                {
                    InstantiateObstacle( m_obstaclePrefabs[ i ], ObstacleType.Fence );
                }
                break;

            case ObstacleType.DownFence:
                m_obstaclePool.Add(m_obstaclePrefabs[ i ].m_obstacleType, new List<Obstacle>() );
                for( int k = 0; k < 100; ++k )
                {
                    InstantiateObstacle( m_obstaclePrefabs[ i ], ObstacleType.DownFence );
                }
                break;

                default:
                break;
            }
        }
    }

    private void InstantiateObstacle( Obstacle obs, ObstacleType type )
    {
        // Each copy is created inactive under the manager and kept at its origin until
        // CreateObstacle places it.
        Obstacle obj = Instantiate( obs, m_transform );
        obj.gameObject.SetActive( false );

        obj.m_transform.localPosition = Vector3.zero;

        m_obstaclePool[ type ].Add( obj );
    }

    private Obstacle SearchObstaclePool( ObstacleType type, bool active )
    {
        // A linear scan returns the first object whose active state matches the request, or null
        // when none does; a type with no pool entry throws here.
        List<Obstacle> currentObList = m_obstaclePool[ type ];

        for( int i = 0; i < currentObList.Count; ++i )
        {
            if( active == false )
            {
                if( !currentObList[i].ActiveSelf ) return currentObList[i];
            }
            else
            {
                if( currentObList[i].ActiveSelf ) return currentObList[i];
            }
        }

        return null;
    }

    // Pos 와 pos2는 0~1 사이어야 함
    public void RemovePoolRange( float pos, float pos2 )
    {
        float minRange = pos;
        float maxRange = pos2;

        // A range that runs past 1 wraps to the spline's start; for example, 0.9 to 1.2 clears
        // 0.9–1 and then 0–0.2.
        if( maxRange > 1f )
        {
            RemovePoolRange( minRange, 1f );
            RemovePoolRange( .0f, maxRange - 1f );

            return;
        }

        foreach( var key in m_obstaclePool )
        {
            for( int i = 0; i < key.Value.Count; ++i )
            {
                // Both bounds are inclusive, and only active objects inside the range are
                // deactivated and reset.
                if( key.Value[ i ].m_splinePos >= minRange && 
                    key.Value[i].m_splinePos <= maxRange ) 
                {
                    if(key.Value[i].ActiveSelf) 
                    {

                        // 옵젝 position 초기화 
                        key.Value[i].gameObject.SetActive(false);                       
                        key.Value[i].m_transform.localPosition = Vector3.zero;
                        key.Value[ i ].m_splinePos = .0f;
                    }

                }
            }
        }
    }

    public void ResetObstaclePool()
    {
        // Unlike RemovePoolRange, this deactivates and resets every pooled object, whatever its
        // position or state.
        foreach( var key in m_obstaclePool )
        {
            for( int i = 0; i < key.Value.Count; ++i )
            {
                key.Value[i].gameObject.SetActive( false );
                key.Value[i].m_transform.localPosition = Vector3.zero;

                key.Value[ i ].m_splinePos = .0f;
            }
        }
    }
}
