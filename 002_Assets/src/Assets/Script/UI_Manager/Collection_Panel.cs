using UnityEngine;

public class Collection_Panel : MonoBehaviour
{
    public GameObject m_Collection_Grid;        // 업적리스트 카드가 들어가는 그리드
}
