/*
 * Holds the home map's size state and sets the physics layer rules for the scene. The map grows in
 * six steps: m_iMapSizeCount indexes both m_arrayMapSize and m_arrayMapSector, and UpdateMapInfo
 * copies the chosen entries into m_stMapInfo and resizes the map image and center floor objects.
 * Initialize must run before GetMapInfo returns a filled struct, because it reads the map type,
 * the name and the user's expansion count. LoadBuildingInfo then places the buildings from the
 * full-sync data and may resume the tutorial.
 */
using UnityEngine;

public class WorldManager : MonoBehaviour
{
    private static WorldManager s_Instance = null;

    /// <summary>
    /// Equals the last entry of m_arrayMapSize.
    /// </summary>
    private const int m_iMapMaxSize = 30;
    private int m_iMapRevValue;

    public GameObject m_objMapImage;
    public GameObject m_objCheckCenterFloor;


    private int m_iMapSizeCount;
    private MapInfo m_stMapInfo;
    
    /// <summary>
    /// Sizes grow by 4 per expansion from 10 to 30, and each sector row is the {min, max} span of
    /// that size centered in the 30-wide grid; index 2 gives size 18 and span 6 to 24.
    /// </summary>
    private int[] m_arrayMapSize = new int[] { 10, 14, 18, 22, 26, 30 };
    private int[,] m_arrayMapSector = new int[,] { { 10, 20 }, { 8, 22 }, { 6, 24 }, { 4, 26 }, { 2, 28 }, { 0, 30 } };

    public struct MapInfo
    {
        public int iMapType;
        public int iMapSize;
        public int iMinSize;
        public int iMaxSize;

        public string strMapName;
    }

    public static WorldManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(WorldManager)) as WorldManager;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("WorldManager");
                    s_Instance = obj.AddComponent(typeof(WorldManager)) as WorldManager;
                }
            }
            return s_Instance;
        }
    }

    private void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        m_iMapRevValue = 14;
    }
    
    void Start()
    {
        CollisionSetting();
    }

    public void Initialize()
    {
        LoadMapInfo();
    }

    /// <summary>
    /// Physics.IgnoreLayerCollision changes the global physics settings, so these pairs stay
    /// ignored for every scene that follows.
    /// </summary>
    private void CollisionSetting()
    {
        Physics.IgnoreLayerCollision(15, 10);
        Physics.IgnoreLayerCollision(11, 16);

        // 연합군 충돌 무시
        Physics.IgnoreLayerCollision(16, 17);

        // 건물과 건물로 이동시 상호 충돌 무시.
        Physics.IgnoreLayerCollision(11, 11);

        // 주택 빌딩과 토벌군 충돌 무시..
        Physics.IgnoreLayerCollision(8, 11);
    }

    private void LoadMapInfo()
    {
        m_stMapInfo.iMapType = (int)m_objMapImage.GetComponent<MapObject>().GetMapType();
        m_stMapInfo.strMapName = m_objMapImage.GetComponent<MapObject>().GetMapName();

        // The expansion count must be 0 to 5, because UpdateMapInfo uses it to index both arrays.
        m_iMapSizeCount = UserManager.instance.UserInfoValue.iUserExpansionCount;
        UpdateMapInfo();
    }

    public int GetMapRevValue()
    {
        return m_iMapRevValue;
    }
    
    public int GetMapMaxSize()
    {
        return m_iMapMaxSize;
    }

    public int GetMapSizeCount()
    {
        return m_iMapSizeCount;
    }

    /// <summary>
    /// Returns the array itself, so any caller change alters this manager's sizes.
    /// </summary>
    public int[] GetGridArray()
    {
        return m_arrayMapSize;
    }

    public MapInfo GetMapInfo()
    {
        return m_stMapInfo;
    }

    public int[,] GetMapSector()
    {
        return m_arrayMapSector;
    }

    private void UpdateMapInfo()
    {
        m_stMapInfo.iMapSize = m_arrayMapSize[m_iMapSizeCount];
        m_stMapInfo.iMinSize = m_arrayMapSector[m_iMapSizeCount, 0];
        m_stMapInfo.iMaxSize = m_arrayMapSector[m_iMapSizeCount, 1];

        // Both objects receive the index together with the whole size array.
        m_objMapImage.GetComponent<MapObject>().SetSize(m_iMapSizeCount, m_arrayMapSize);
        m_objCheckCenterFloor.GetComponent<FloorObject>().SetSize(m_iMapSizeCount, m_arrayMapSize);
    }

    public void IncreaseMap()
    {
        // Stops at index 5; BuildingManager is then given the old and new index, for example 2 and
        // 3 when the map grows from 18 to 22.
        if (m_iMapSizeCount >= m_arrayMapSize.Length - 1)
            return;
        
        int iBefore = m_iMapSizeCount;

        m_iMapSizeCount++;

        UpdateMapInfo();

        BuildingManager.instance.SetExtendMapArea(iBefore, m_iMapSizeCount);
    }

    public void DecreaseMap()
    {
        // Stops at index 0 and, unlike IncreaseMap, does not notify BuildingManager.
        if (m_iMapSizeCount <= 0)
            return;
          
        m_iMapSizeCount--;

        UpdateMapInfo();
    }

    public void LoadBuildingInfo()
    {
        // Clears the marked build area first, so each building from the full-sync list is placed
        // onto fresh marks.
        BuildingManager.instance.InitMarkBuildArea();

        foreach (BuildingManager.BuildingDto Building in FullSyncPacket.instance.GetAllBuildigInfoList())
        {
            BuildingManager.instance.LoadBuilding(Building);
        }

        //저장된 튜토리얼 정보가 튜토리얼을 진행하고 있다면 해당 위치에서 진행합니다.
        if (UserManager.instance.GetNowNodeIdx() > 0 && Tutorial.instance.Tutorial_Mode_Flag() == true)
        {
            Tutorial.instance.Tutorial_Start();
        }
    }
}
